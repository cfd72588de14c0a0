using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using Zallevia.FunctionTool.ElreVia.Manifest;

namespace ElreViaService.Tests
{
    public class ManifestTests
    {
        [Fact]
        public void Manifest_describes_the_tool_and_its_product_codes()
        {
            var manifest = new ElreViaManifest();

            Assert.Equal("ELREVIA", manifest.Id);
            Assert.Equal(string.Join(";", ElreViaManifest.ElreviaProductCodes), manifest.Metadata["ElreviaProductCodes"]);
            Assert.Equal("3.5.12", manifest.Metadata["ElreviaMinVersion"]);
            Assert.Equal("2", manifest.Metadata["DefaultOptionsFormatVersion"]);
            Assert.Contains("selectedProductCode", manifest.Metadata["DefaultOptions"]);
            var tile = JObject.Parse(manifest.Metadata["HelpTile_V0.1"]);
            Assert.Equal(new[] { "de", "en" }, tile["LangList"].Select(l => (string)l["Language"]));
        }

        [Fact]
        public void Release_notes_fall_back_to_the_embedded_copies_with_a_warning()
        {
            var notes = JObject.Parse(new ElreViaManifest().Metadata["ReleaseNotes"])["releaseNotes"];

            Assert.Equal("", (string)notes[0]["lang"]);
            Assert.StartsWith("WARNING: latest release notes not found!", (string)notes[0]["text"]);
            Assert.Equal("DE", (string)notes[1]["lang"]);
            Assert.StartsWith("ACHTUNG", (string)notes[1]["text"]);
        }
    }
}
