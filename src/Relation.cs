/*
 * Stores the coefficient computed for one pair of column names. FirstObj holds the earlier
 * column's name, which the group lookup depends on when it matches pairs.
 */
namespace IndexCorrelation
{
    class Relation
    {
        public object FirstObj { get => firstObj; set => firstObj = value; }
        public object SecondObj { get => secondObj; set => secondObj = value; }
        public double Coefficient { get => coefficient; set => coefficient = value; }

        private object firstObj;
        private object secondObj;
        private double coefficient;

        public Relation(object a,object b, double coff)
        {
            FirstObj = a;
            SecondObj = b;
            Coefficient = coff;
        }
    }
}
