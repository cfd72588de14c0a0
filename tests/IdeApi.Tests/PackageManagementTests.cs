using System;
using _3S.ElreVia.PackageManagement;
using Xunit;

namespace IdeApi.Tests
{
    public class PackageManagementTests
    {
        [Fact]
        public void ProgressReachesTheListenerWhichMayCancel()
        {
            EventHandler<ItemProgressEventArgs> listener = (sender, args) => args.Cancel = args.FinishedItems == 2;
            var e = new ItemProgressEventArgs("Visu", "Images", 2, 5);
            listener(this, e);
            Assert.Equal(new object[] { "Visu", "Images", 2, 5, true }, new object[] { e.CurrentComponent, e.CurrentItem, e.FinishedItems, e.TotalItems, e.Cancel });
        }

        [Fact]
        public void LogInfoCarriesPatternAndArguments()
        {
            var e = new LogItemInfoEventArgs(null, "Profile V3", "Copied {0} files", new object[] { 4 });
            Assert.Equal("Profile V3: Copied 4 files", e.CurrentTargetProfile + ": " + string.Format(e.Pattern, e.Args));
        }
    }
}
