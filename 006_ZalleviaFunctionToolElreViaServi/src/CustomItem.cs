/*
 * Read-only wrapper that exposes a device-object custom item's Name and Data through
 * ICdsCustomItem by forwarding each read.
 */
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CustomItem : ICdsCustomItem
    {
        private readonly ICustomItem _customItem;

        public CustomItem(ICustomItem customItem)
        {
            _customItem = customItem;
        }

        public string Name => _customItem.Name;

        public string Data => _customItem.Data;
    }
}
