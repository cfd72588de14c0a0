using System.Windows.Forms;
using Zallevia.ToolSuite.SDK;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Implements reflection wrapper for <see cref="IOEMCustomizationProvider"/>
    /// </summary>
    public class OemCustomizationWrapper : ReflectBase<IOEMCustomizationProvider>
    {
        /// <inheritdoc />
        public OemCustomizationWrapper(IOEMCustomizationProvider obj) : base(obj)
        {
        }

        /// <summary>
        /// Check if the <see cref="IOEMCustomizationProvider.ParentControl"/> property exists and is of type <see cref="IWin32Window"/> / <see cref="Form"/>.
        /// </summary>
        public bool HasParentControl => ObjTypeInfo.GetDeclaredProperty("ParentControl") is var parentControlProperty && parentControlProperty != null && typeof(IWin32Window).IsAssignableFrom(parentControlProperty.PropertyType);

        /// <summary>
        /// Gets or sets the <see cref="IOEMCustomizationProvider.ParentControl"/> property (if existing).
        /// Throws <see cref="System.Reflection.TargetException"/> if not existing.
        /// </summary>
        public IWin32Window ParentControl
        {
            get => InvokeHelper.SafeInvoke(() => GetPropertyValue("ParentControl") as IWin32Window).Value;
            set => InvokeHelper.SafeInvoke(() => SetPropertyValue("ParentControl", value));
        }
    }
}
