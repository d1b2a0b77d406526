/*
 * Holds one CSV column: its header name and its values in row order, starting empty until the
 * reader fills them.
 */
using System;
using System.Collections.Generic;

namespace IndexCorrelation
{
    class Index
    {
        public string Name { get => name; set => name = value; }
        public List<double> Price { get => price; set => price = value; }

        private string name;
        private List<double> price;

        public Index(string name)
        {
            Name = name;
            Price = new List<double>();
        }
    }
}
