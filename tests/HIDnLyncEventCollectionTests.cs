using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace HIDnLync2013.Tests
{
    public class HIDnLyncEventCollectionTests
    {
        private static HIDnLyncEventCollection Log()
        {
            HIDnLyncEventCollection log = new HIDnLyncEventCollection();
            log.Add(new HIDnLyncEvent { Name = "b", Occurred = new DateTime(2026, 1, 3), State = "Busy" });
            log.Add(new HIDnLyncEvent { Name = "c", Occurred = new DateTime(2026, 1, 1), State = "Away" });
            log.Add(new HIDnLyncEvent { Name = "a", Occurred = new DateTime(2026, 1, 2), State = "" });
            return log;
        }

        [Fact]
        public void SortsAscendingDescendingAndWithComparer()
        {
            HIDnLyncEventCollection log = Log();

            log.Sort(e => e.Name, ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "b", "c" }, log.Select(e => e.Name));

            log.Sort(e => e.Occurred, ListSortDirection.Descending);
            Assert.Equal(new[] { "b", "a", "c" }, log.Select(e => e.Name));

            log.Sort(e => e.State, StringComparer.Ordinal);
            Assert.Equal(new[] { "a", "c", "b" }, log.Select(e => e.Name));
        }

        [Fact]
        public void SortRaisesMovesAndNoReset()
        {
            HIDnLyncEventCollection log = Log();
            List<NotifyCollectionChangedAction> actions = new List<NotifyCollectionChangedAction>();
            log.CollectionChanged += (sender, e) => actions.Add(e.Action);

            log.Sort(e => e.Name, ListSortDirection.Ascending);

            Assert.NotEmpty(actions);
            Assert.All(actions, a => Assert.Equal(NotifyCollectionChangedAction.Move, a));
        }
    }
}
