/*
 * Reads a CSV file, stores each column after the first as an Index, and computes a Pearson
 * coefficient for every pair of columns. It then builds every group of a user-chosen size and
 * averages the pairwise coefficients inside each group. The groups are sorted by that average and
 * printed. Finally they are filtered by names that must all appear in a group. The pair list must
 * be filled before the groups look up their coefficients.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IndexCorrelation
{
    static class Program
    {
        static void Main(string[] args)
        {
            List<Index> indexLst = new List<Index>();
            List<string> indexNameLst = new List<string>();
            List<Relation> relationLst = new List<Relation>();
            List<AvgRelation> avgRelationLst = new List<AvgRelation>();

            Console.WriteLine("输入CSV文件名：");
            string fileName = Console.ReadLine();
            using (StreamReader sr = new StreamReader("./"+fileName))
            {
                var head=sr.ReadLine();
                // The first header cell is skipped, and header cell i becomes indexLst[i - 1];
                // each data row is read with the same offset.
                var headLen = head.Split(',').Length;
                for (int i=1;i< headLen; ++i)
                {
                    indexLst.Add(new Index(head.Split(',')[i]));
                }

                while(!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    var lineArray = line.Split(',');
                    for (int i = 1; i < headLen; ++i)
                    {
                        indexLst[i - 1].Price.Add(Convert.ToDouble(lineArray[i]));
                    }
                }
            }
            Console.WriteLine("已读取到以下数据：");
            foreach (var index in indexLst)
            {
                indexNameLst.Add(index.Name);
                Console.WriteLine(index.Name);
            }
            // Combinations keeps the input order, so each pair is (earlier column, later column);
            // the group lookups below match FirstObj only to the earlier name and rely on this.
            var combinations = indexNameLst.Combinations(2);
            foreach (var comb in combinations)
            {
                // Correl adds onto coff, so it must start at 0. When Correl returns false (unequal
                // lengths, no rows, or a constant column), the pair keeps 0.
                double coff=0;
                var first = indexLst.Find(i => i.Name.Equals(comb.ToList()[0])).Price;
                var second = indexLst.Find(i => i.Name.Equals(comb.ToList()[1])).Price;
                Correl(first.ToArray(), second.ToArray(), ref coff);
                relationLst.Add(new Relation(comb.ToList()[0], comb.ToList()[1], coff));
            }

            Console.WriteLine("输入每个无顺序不重复的组合中的元素个数：");
            int count = Convert.ToInt32(Console.ReadLine());
            combinations = indexNameLst.Combinations(count);
            Console.WriteLine($"共产生{combinations.Count()}个组合");
            foreach (var comb in combinations)
            {
                AvgRelation avgRelation = new AvgRelation();
                avgRelation.ObjList.AddRange(comb.ToList());
                avgRelationLst.Add(avgRelation);
            }

            foreach (var item in avgRelationLst)
            {
                // Walks every i < j pair in the group's own column order, so a group of 3 names
                // adds 3 coefficients and a group of 4 adds 6.
                for (int i = 0; i < item.ObjList.Count-1; ++i)
                {
                    for (int j = i+1; j < item.ObjList.Count; ++j)
                    {
                        item.RelationLst.Add(
                        relationLst.Find(s => s.FirstObj.Equals(item.ObjList[i]) && s.SecondObj.Equals(item.ObjList[j])).Coefficient);
                    }
                }
            }

            // Sorts in ascending order of average coefficient through AvgRelation.CompareTo.
            avgRelationLst.Sort(); 
            Console.WriteLine("输出平均相关性从小到大的多少个元素？");
            int show = Convert.ToInt32(Console.ReadLine());
            if (show > avgRelationLst.Count)
            {
                Console.WriteLine("输入元素太多，全部输出");
                show = avgRelationLst.Count;
            }
            for (int i = 0; i < show; ++i)
            {
                for (int j = 0; j < avgRelationLst[i].ObjList.Count; ++j)
                {
                    Console.Write(avgRelationLst[i].ObjList[j].ToString() +" ");
                }
                // Shows the average as a percentage with four decimals, e.g. 0.123456 becomes
                // 12.3456%.
                Console.Write("平均相关性：" + (avgRelationLst[i].AvgCoff * 100).ToString("0.0000")+"%");
                Console.WriteLine();
            }

            Console.WriteLine("查询包含输入指数的组合，以空格分隔，回车结束");
            string[] searchArray= Console.ReadLine().Split(' ');
            var len = searchArray.Count();
            // Each pass keeps only the groups that contain one entered name, so the result holds
            // only the groups containing every entered name.
            var searchLst = avgRelationLst.FindAll(c => c.ObjList.Contains(searchArray[0]));
            for (int i = 1; i < len; ++i)
            {
                searchLst = searchLst.FindAll(c => c.ObjList.Contains(searchArray[i]));
            }
            foreach(var relation in searchLst)
            { 
                for (int j = 0; j < relation.ObjList.Count; ++j)
                {
                    Console.Write(relation.ObjList[j].ToString() + " ");
                }
                Console.Write("平均相关性：" + (relation.AvgCoff * 100).ToString("0.0000") + "%");
                Console.WriteLine();
            }
            Console.ReadKey();
        }

        /// <summary>
        /// Picks each element e and joins it to the (k - 1)-combinations of the elements after it.
        /// For A,B,C and k = 2 this gives AB, AC, BC in input order, and k = 0 gives one empty
        /// combination.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Combinations<T>(
           this IEnumerable<T> elements, int k)
        {
            return k == 0 ? new[] { new T[0] } :
              elements.SelectMany((e, i) =>
                elements.Skip(i + 1).Combinations(k - 1).Select(c => (new[] { e }).Concat(c)));
        }

        /// <summary>
        /// 计算x和y的相关性
        /// </summary>
        static bool Correl(double[] x, double[] y, ref double coff)
        {
            if (x.Length != y.Length)
                return false;
            else if (x.Length == 0 || y.Length == 0)
                return false;

            double s_x_2 = 0;
            double xMean = x.Average();
            foreach (var value in x)
            {
                s_x_2 += Math.Pow(value - xMean, 2);
            }

            double s_y_2 = 0;
            double yMean = y.Average();
            foreach (var value in y)
            {
                s_y_2 += Math.Pow(value - yMean, 2);
            }

            // A constant series has zero spread and would make the divisor below zero, so it is
            // refused.
            if (s_x_2 == 0 || s_y_2 == 0)
                return false;

            // Sums the products of deviations and divides by the square root of both
            // squared-deviation sums. For x = 1,2,3 and y = 2,4,6 the sums are 2 and 8 and the
            // products total 4, so 4 / sqrt(16) = 1.
            for (int i = 0; i < x.Length; ++i)
            {
                coff += (x[i] - xMean) * (y[i] - yMean);
            }
            coff /= Math.Sqrt(s_x_2 * s_y_2);

            return true;
        }
    }
}
