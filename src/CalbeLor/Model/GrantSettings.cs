using System.Collections.Generic;

namespace CalbeLor.Model
{
    /// <summary>
    /// 点阵设置
    /// </summary>
    public class GrantSettings
    {
        /// <summary>
        /// 相对的硝基板-锆条行
        /// </summary>
        public int Row
        {
            // Relative nitrocellulose-strip row.
            get;
            set;
        }

        /// <summary>
        /// 总列数
        /// </summary>
        public int Column
        {
            get;
            set;
        }

        /// <summary>
        /// 实验过程中排除的无用点坐标
        /// </summary>
        public List<string> Vacancy
        {
            // Coordinates of points excluded during the experiment, held as strings; may be null
            // until set.
            get;
            set;
        }
    }
}
