using System;
using System.Collections.Generic;
using System.Linq;

namespace IndexCorrelation
{
    /// <summary>
    /// Sorting a list of these orders groups by the mean of their pairwise coefficients, lowest
    /// first.
    /// </summary>
    class AvgRelation:IComparable
    {
        public List<object> ObjList { get => objList; set => objList = value; }
        public List<double> RelationLst { get => relationLst; set => relationLst = value; }
        /// <summary>
        /// The getter always recomputes from RelationLst and ignores the stored field; a group
        /// with no pair, as a group of one, gets 0 like a pair with no coefficient.
        /// </summary>
        public double AvgCoff { get => relationLst.DefaultIfEmpty().Average(); set => avgCoff = value; }

        List<object> objList = new List<object>();
        List<double> relationLst = new List<double>();
        double avgCoff;

        public int CompareTo(object obj)
        {
            var another = obj as AvgRelation;
            return AvgCoff.CompareTo(another.AvgCoff);
        }
    }
}
