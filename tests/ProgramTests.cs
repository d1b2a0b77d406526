/*
 * Runs the built IndexCorrelation program as a child process against small CSV fixtures and checks
 * what it prints. Each test goes through Run, which feeds four input lines: the file name, the
 * group size, how many ranked groups to show, and the names to search. Expected percentages are
 * the fixture's pair coefficients, averaged over every pair in a group.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace IndexCorrelation.Tests
{
    /// <summary>
    /// Starts the built program in a temp folder beside a CSV, answers its four prompts and reads
    /// what it prints. Its closing Console.ReadKey() throws on piped input after all is printed.
    /// </summary>
    public class ProgramTests
    {
        // Deviations from 10: A(-3,-1,1,3) B(3,1,-3,-1) C(-3,3,1,-1) D(-3,3,-1,1), each of squared
        // length 20, so r = dot/20: AB -.8, AC .2, AD .4, BC -.4, BD -.2, CD .8.
        const string Csv = "Date,A,B,C,D\n" +
            "d1,7,13,7,7\n" +
            "d2,9,11,13,13\n" +
            "d3,11,7,11,9\n" +
            "d4,13,9,9,11\n";

        /// <summary>
        /// Returns standard output only; standard error is read but its text is discarded.
        /// </summary>
        static string Run(string csv, string count, string show, string search)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "idx.csv"), csv);
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "IndexCorrelation.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (var process = Process.Start(start))
            {
                // Standard error is drained asynchronously before stdout is read, so neither pipe
                // can fill up and block the child.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write($"idx.csv\n{count}\n{show}\n{search}\n");
                // Closing stdin ends the input, so the program's final ReadKey throws instead of
                // waiting.
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                error.Wait();
                // Normalizing CRLF lets the expected strings use "\n" on any platform.
                return output.Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void LoadListsHeaderNamesPastFirstColumn()
        {
            var output = Run(Csv, "2", "0", "A");
            Assert.Contains("已读取到以下数据：\nA\nB\nC\nD\n", output);
        }

        [Fact]
        public void RankPrintsLowestMeansFirst()
        {
            var output = Run(Csv, "2", "3", "A");
            // Of the six pairs, the three lowest are AB -.8, BC -.4 and BD -.2.
            Assert.Contains("共产生6个组合\n输出平均相关性从小到大的多少个元素？\n" +
                "A B 平均相关性：-80.0000%\n" +
                "B C 平均相关性：-40.0000%\n" +
                "B D 平均相关性：-20.0000%\n" +
                "查询包含输入指数的组合", output);
        }

        [Fact]
        public void RankCountAboveTotalPrintsAllGroups()
        {
            var output = Run(Csv, "3", "99", "A");
            // 99 exceeds the four groups of three. For example, A B C averages AB, AC and BC: (-.8
            // + .2 - .4) / 3 = -33.3333%.
            Assert.Contains("共产生4个组合\n输出平均相关性从小到大的多少个元素？\n输入元素太多，全部输出\n" +
                "A B C 平均相关性：-33.3333%\n" +
                "A B D 平均相关性：-20.0000%\n" +
                "B C D 平均相关性：6.6667%\n" +
                "A C D 平均相关性：46.6667%\n" +
                "查询包含输入指数的组合", output);
        }

        [Fact]
        public void RankGroupsOfOneHaveNoPairAndGetZero()
        {
            var output = Run(Csv, "1", "1", "A");
            Assert.EndsWith("回车结束\nA 平均相关性：0.0000%\n", output);
        }

        [Fact]
        public void SearchListsGroupsHoldingEveryName()
        {
            // The search names are given in a different order from the header. Only groups holding
            // both D and A are expected in the output.
            var output = Run(Csv, "3", "0", "D A");
            Assert.EndsWith("回车结束\n" +
                "A B D 平均相关性：-20.0000%\n" +
                "A C D 平均相关性：46.6667%\n", output);
        }

        [Fact]
        public void FlatColumnGetsCoefficientZero()
        {
            // F never changes, so its deviation vector is all zeros, and the test expects its
            // coefficient with A to print as 0.
            var output = Run("Date,A,F\nd1,1,5\nd2,2,5\nd3,3,5\n", "2", "1", "A");
            Assert.Contains("A F 平均相关性：0.0000%\n", output);
        }
    }
}
