// Stand-in for the host application's deck views and resource manager (DriverLib.Engine): the
// status-monitoring views by name, the stations and their labware ("glo") with the positions of
// their holes, the rack display and the lookup of named elements. The simulated deck has one
// station with a tip rack, ten washing positions and a plate, on a 9 mm grid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;

namespace DriverLib.Engine
{
    public class ActualPosition
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    /// <summary>The positions of a labware's holes, numbered from 1.</summary>
    public class ActualPositionManager
    {
        private readonly List<ActualPosition> positions;

        public ActualPositionManager(List<ActualPosition> positions)
        {
            this.positions = positions;
        }

        public int GetMapSize() => positions.Count;

        public ActualPosition GetActualPosMao(int index) => index >= 1 && index <= positions.Count ? positions[index - 1] : null;
    }

    /// <summary>A labware on the deck: its rows and holes.</summary>
    public class Glo
    {
        public byte RowCount { get; set; } = 8;
        public int ColumnCount { get; set; } = 12;
        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public double ThickZ { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }

        public ActualPositionManager GetActualPositionManager()
        {
            List<ActualPosition> positions = new List<ActualPosition>();
            for (int column = 0; column < ColumnCount; column++)
                for (int row = 0; row < RowCount; row++)
                    positions.Add(new ActualPosition { X = (float)(OriginX + column * 9), Y = (float)(OriginY + row * 9) });
            return new ActualPositionManager(positions);
        }
    }

    public class WashingPositionGlo : Glo
    {
        /// <summary>One row of the washing position.</summary>
        public Glo this[int row] => new Glo { RowCount = 1, ColumnCount = 1, OriginX = OriginX, OriginY = OriginY + row * 9 };
    }

    public class PlateGlo : Glo
    {
    }

    public class SetActionEventArgs : EventArgs
    {
    }

    /// <summary>A station of the deck and the view resources bound to it.</summary>
    public class StationInfo
    {
        public int id { get; set; }
        public bool IsCreated { get; set; }
        public int PhysicalNum { get; set; }
        public List<BaseMainView.Res> ResGroup { get; } = new List<BaseMainView.Res>();
    }

    /// <summary>The stations and labware of a deck configuration.</summary>
    public class CsvasrsMgr
    {
        public List<StationInfo> Sdfinfo { get; } = new List<StationInfo> { new StationInfo { id = 0, PhysicalNum = 1 } };
        public List<Glo> GlPostionInfoAll { get; } = new List<Glo> { new Glo() };
        public List<Glo> Glos { get; } = new List<Glo>();
        public bool isMark { get; set; }

        public event EventHandler<SetActionEventArgs> LoadAllStationAction;

        public CsvasrsMgr()
        {
            Glos.AddRange(GlPostionInfoAll);
            for (int i = 0; i < 10; i++)
                Glos.Add(new WashingPositionGlo { OriginX = 200 + i * 9, ColumnCount = i == 0 ? 1 : 0 });
            Glos.Add(new PlateGlo { OriginX = 300 });
        }

        public List<T> GetGlo<T>() where T : Glo => Glos.OfType<T>().ToList();

        public bool IsCreated(int id) => Sdfinfo.Any(station => station.id == id && station.IsCreated);

        /// <summary>Creates every station of the configuration.</summary>
        public CsvasrsMgr Create()
        {
            foreach (StationInfo station in Sdfinfo)
                station.IsCreated = true;
            LoadAllStationAction?.Invoke(this, new SetActionEventArgs());
            return this;
        }
    }

    /// <summary>A view of the host application: its deck configuration and the resources of its stations.</summary>
    public class BaseMainView
    {
        public string Name { get; set; }
        public object view { get; set; }
        public Dictionary<int, Res> ResGroup { get; set; } = new Dictionary<int, Res> { { 0, new Res("canvas_main", "Station0", null, null) } };
        public CsvasrsMgr TmsmgrInfo { get; set; } = new CsvasrsMgr();

        /// <summary>A view element bound to a station, with the handlers of its properties.</summary>
        public class Res
        {
            public Res(string canvas, string name, object element, StationInfo station)
            {
                this.canvas = canvas;
                this.name = name;
                this.element = element;
                this.station = station;
            }

            public string canvas { get; }
            public string name { get; }
            public object element { get; }
            public StationInfo station { get; }
            public Dictionary<string, Action<object, object>> Changed { get; } = new Dictionary<string, Action<object, object>>();
            public Dictionary<string, Action<object>> Saved { get; } = new Dictionary<string, Action<object>>();
            public Dictionary<string, Action<int>> Subscribed { get; } = new Dictionary<string, Action<int>>();

            public void AddPropertyChangedEvent(string property, Action<object, object> changed, Action<object> saved)
            {
                Changed[property] = changed;
                Saved[property] = saved;
            }

            public void SubPropertyChangedEvent(string property, Action<int> handler)
            {
                Subscribed[property] = handler;
            }
        }
    }

    /// <summary>The rack display of a station: its rack, its hole marks, and the move and tip chosen.</summary>
    public class cptb900RacksDisplay
    {
        public object _Rack { get; set; }
        public Dictionary<int, Ellipse> CpointPositions { get; } = new Dictionary<int, Ellipse>();
        /// <summary>The move and tip chosen, and the save: the simulated display keeps none of them.</summary>
        public void MoveProtpery(int move)
        {
        }

        public void BackTipSelect(int tip)
        {
        }

        public void BackSave()
        {
        }

        public void AddCpointPosition(int index, Ellipse ellipse) => CpointPositions[index] = ellipse;
    }

    public static class VisualTreeUtility
    {
        /// <summary>The element of the view with the given name, or null.</summary>
        public static object FindName(object view, string name)
        {
            return view is DependencyObject element ? LogicalTreeHelper.FindLogicalNode(element, name) : null;
        }
    }

    /// <summary>The host application's main view.</summary>
    public class HostMainView
    {
        public RemindTabs tabCtrl_remind { get; } = new RemindTabs();
    }

    public class RemindTabs
    {
        public int SelectedIndex { get; set; }
    }

    /// <summary>The host application's views: the status-monitoring view of each name, the deck configurations and the property view.</summary>
    public class StatusMonitoringApp
    {
        private readonly Dictionary<string, BaseMainView> views = new Dictionary<string, BaseMainView>();

        public bool markTip { get; set; }
        public HostMainView mainView { get; } = new HostMainView();

        public event Action _regiestResShowNotForm;

        public BaseMainView tostatusMonitoring(string name)
        {
            lock (views)
            {
                if (!views.TryGetValue(name, out BaseMainView view))
                    views[name] = view = new BaseMainView { Name = name };
                return view;
            }
        }

        public CsvasrsMgr createStatusMonitoring(CsvasrsMgr configuration) => configuration?.Create();

        public object getPropertyGridView(CsvasrsMgr configuration, string[] path) => configuration;

        /// <summary>Shows the property view; the simulated host has no window for it.</summary>
        public void showPropertyView(object view)
        {
        }

        /// <summary>Shows the resource at the path, then runs the handlers waiting for it.</summary>
        public void resShow(string[] path)
        {
            _regiestResShowNotForm?.Invoke();
        }
    }

    /// <summary>A tip position in a coating run: its rank, coordinates and arm.</summary>
    public class Instrorunteri
    {
        public double Operational { get; set; }
        public float Xpos { get; set; }
        public float Ypos { get; set; }
        public float Zpos { get; set; }
        public int armId { get; set; }
    }
}
