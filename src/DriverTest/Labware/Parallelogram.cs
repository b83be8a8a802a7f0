/*
 * Models a grid position and a slanted four-sided shape for WPF drawing. Pos compares cells by row
 * and column. Parallelogram's constructor derives the corners from the top-left point, width,
 * height and slant angle, then builds a closed PathGeometry from those corners. Corners and
 * geometry are computed once, so later changes to Width, Height or AngleX do not update them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DriverTest.Labware
{
    public class Pos
    {
        public int row;
        public int col;
        public Pos(int prow, int pcol)
        {
            row = prow;
            col = pcol;
        }

        public override bool Equals(object obj)
        {
           
            return obj is Pos && row == ( obj as Pos).row && col == ( obj as Pos).col;
        }
        public override int GetHashCode()
        {
            // Equal positions give equal hashes; for example, row 2, col 5 gives 205.
            return row *100+col;
        }

    }
    public class Parallelogram
    {
        public Point TopLeft { get; set; }
        public double Width;
        public double Height;
        public double AngleX = 45;
        public PathGeometry PGeometry { get; private set; }
        public Point TopRight { get; set; }
        public Point BottomRight { get; set; }
        public Point BottomLeft { get; set; }
        /// <summary>
        /// 四边形长的，不考虑角度的大边界
        /// </summary>
        public Point BigBoxTopRight { get; set; }
        public Point BigBoxBottomRight { get; set; }
        private double NuberHight
        {
            get
            {
                // The horizontal shift of the bottom edge is -Height/tan(angle); with Height 10
                // and angle 45, tan is 1, so the bottom corners sit 10 units left of the top ones.
                return Height / Math.Tan(AngleX * (Math.PI / 180.0))* -1.0;
            }
        }

        public Parallelogram(Point topleft, double Angle, double width, double height)
        {
            AngleX = Angle;
            Width = width;
            Height = height;
            TopLeft = topleft;
            BottomLeft = new Point(topleft.X + NuberHight, topleft.Y + height);
            TopRight = new Point(topleft.X + width, topleft.Y);
            BottomRight = new Point(TopRight.X + NuberHight, TopRight.Y + height);
            // The wider box uses twice the width and the same slant.
            BigBoxTopRight = new Point(topleft.X + 2*width, topleft.Y);
            BigBoxBottomRight= new Point(BigBoxTopRight.X + NuberHight, BigBoxTopRight.Y + height);
            // GetPath reads the corner properties, so it must run after they are assigned.
            PGeometry = GetPath(this);
        }
        PathGeometry GetPath(Parallelogram e)
        {
            PathGeometry mG = null;
            PathFigure pF = null;
            mG = new PathGeometry();
            pF = new PathFigure();
            // The outline goes down the left side, along the bottom and up the right; IsClosed
            // adds the top edge.
            pF.StartPoint = e.TopLeft;
            pF.Segments.Add(new LineSegment(e.BottomLeft, true));
            pF.Segments.Add(new LineSegment(e.BottomRight, true));
            pF.Segments.Add(new LineSegment(e.TopRight, true));
            pF.IsClosed = true;
            mG.Figures.Add(pF);
            return mG;
        }


    }
    
}
