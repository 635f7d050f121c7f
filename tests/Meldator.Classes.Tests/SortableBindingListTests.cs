using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Meldator;
using Xunit;

namespace Meldator.Tests
{
    public class SortableBindingListTests
    {
        public class Row
        {
            public string Name { get; set; }
            public int Size { get; set; }
        }

        /// <summary>
        /// Two rows share Size 2, with beta before gamma, and one row has no Name. The sort cases
        /// below depend on this order.
        /// </summary>
        private static SortableBindingList<Row> Rows()
        {
            return new SortableBindingList<Row>(new List<Row>
            {
                new Row { Name = "beta", Size = 2 },
                new Row { Name = "Alpha", Size = 3 },
                new Row { Name = null, Size = 1 },
                new Row { Name = "gamma", Size = 2 },
            });
        }

        /// <summary>
        /// A grid header click sorts by the column's property: text without regard to case, no
        /// text first; descending reverses.
        /// </summary>
        [Theory]
        [InlineData(ListSortDirection.Ascending, new[] { null, "Alpha", "beta", "gamma" })]
        [InlineData(ListSortDirection.Descending, new[] { "gamma", "beta", "Alpha", null })]
        public void SortsByTheBoundProperty(ListSortDirection Direction, string[] Expected)
        {
            SortableBindingList<Row> List = Rows();
            // The sort is applied through IBindingList, the way a bound grid applies it on a
            // header click.
            IBindingList Bindable = List;

            Bindable.ApplySort(TypeDescriptor.GetProperties(typeof(Row))["Name"], Direction);

            Assert.True(Bindable.IsSorted);
            Assert.Equal(Expected, List.Select(r => r.Name));
        }

        [Fact]
        public void EqualKeysKeepTheirOrder()
        {
            SortableBindingList<Row> List = Rows();

            ((IBindingList)List).ApplySort(TypeDescriptor.GetProperties(typeof(Row))["Size"], ListSortDirection.Ascending);

            // The sizes are 1, 2, 2 and 3. Beta and gamma tie on 2 and keep their fixture order,
            // so the sort must be stable.
            Assert.Equal(new[] { null, "beta", "gamma", "Alpha" }, List.Select(r => r.Name));
        }
    }
}
