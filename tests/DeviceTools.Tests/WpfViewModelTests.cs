using _3S.ElreVia.ProjectArchive;
using Xunit;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaWPF;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;

namespace DeviceTools.Tests
{
    public class WpfViewModelTests
    {
        private static IProjectArchiveCategory Category(bool selectByDefault) =>
            Fake<IProjectArchiveCategory>.Of((m, a) => m.Name == "get_Name" ? "Libraries" : m.Name == "get_SelectByDefault" ? (object)selectByDefault : a[0]);

        [Fact]
        public void The_cache_creates_an_object_once_and_keeps_no_null()
        {
            var cache = new ObjectCache<int, string>();

            Assert.Equal("1", cache.GetObject(1, key => key.ToString()));
            Assert.Equal("1", cache.GetObject(1, key => "again"));
            Assert.Null(cache.GetObject(2, key => null));
            Assert.Equal(new[] { 1 }, cache.Keys);
        }

        [Fact]
        public void Ticking_a_category_ticks_its_items_and_one_unticked_item_leaves_it_undecided()
        {
            var category = new ArchiveCategoryViewModel("Libraries");
            category.Items.Add(new ArchiveCategoryItemViewModel(Category(false), "a"));
            category.Items.Add(new ArchiveCategoryItemViewModel(Category(false), "b"));

            category.IsSelected = true;
            Assert.All(category.Items, item => Assert.True(item.IsSelected));

            category.Items[0].IsSelected = false;
            Assert.Null(category.IsSelected);
        }

        [Fact]
        public void With_nothing_ticked_nothing_is_archived_or_extracted()
        {
            var archive = new ArchiveOptionsView { ArchiveOptions = { new ProjectArchiveItem(Category(false), "a") } };
            var dearchive = new DearchiveOptionsView { DearchiveOptions = { new ProjectArchiveItem(Category(false), "a") } };

            new ArchiveOptionsViewModel(archive);
            new DearchiveOptionsViewModel(dearchive);

            Assert.Empty(archive.ArchiveOptions);
            Assert.Empty(dearchive.DearchiveOptions);
        }
    }
}
