/*
 * Reaches a form inside an already loaded plugin assembly by reflection and wraps it.
 * UpdateMemberInfos finds the assembly, the form type and its static non-public GetInstance
 * property, and caches them in static fields; Instance and CreateInstance both call it first.
 * Instance follows the plugin's current form, while CreateInstance builds a new one, and both
 * store the result in the shared _instance.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zallevia.ElreVia.Contract;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class AddDeviceFormExWrapper : ReflectBase<Form>
    {
        private static Assembly _deviceObjectPlugin;
        private static Type _addDeviceFormExType;
        private static PropertyInfo _getInstanceProperty;
        private static AddDeviceFormExWrapper _instance;

        private AddDeviceFormExWrapper(Form addDeviceForm)
            : base(addDeviceForm)
        {
        }

        public static AddDeviceFormExWrapper Instance
        {
            get
            {
                UpdateMemberInfos();

                // Without the property, the last stored wrapper is returned unchanged; it may be
                // one made by CreateInstance, or null.
                if (_getInstanceProperty != null)
                {
                    var form = (Form)_getInstanceProperty.GetValue(null);

                    // A null form clears the cached wrapper, and a different form gets a new one,
                    // so the same form keeps its wrapper across calls.
                    if (form == null)
                    {
                        _instance = null;
                    }
                    else if (_instance == null || form != _instance.Obj)
                    {
                        _instance = new AddDeviceFormExWrapper(form);
                    }
                }

                return _instance;
            }
        }

        public static AddDeviceFormExWrapper CreateInstance()
        {
            UpdateMemberInfos();

            if (_addDeviceFormExType != null)
            {
                // Activator needs a public parameterless constructor on the form type; the new
                // wrapper replaces any earlier _instance, and a missing type returns the old one.
                _instance = new AddDeviceFormExWrapper((Form)Activator.CreateInstance(_addDeviceFormExType));
            }

            return _instance;
        }

        private static void UpdateMemberInfos()
        {
            // Lookup reruns only while the assembly has not been found, so a plugin loaded later
            // is still picked up; once it is found, a missing type or property is never searched
            // for again.
            if (_deviceObjectPlugin == null)
            {
                _deviceObjectPlugin = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(ass => ass.GetName().Name == "DeviceObject.plugin");
                if (_deviceObjectPlugin != null)
                {
                    _addDeviceFormExType = _deviceObjectPlugin.GetType("_3S.ElreVia.DeviceObject.AddDeviceFormEx");
                    if (_addDeviceFormExType != null)
                    {
                        _getInstanceProperty = _addDeviceFormExType.GetProperty("GetInstance", BindingFlags.NonPublic | BindingFlags.Static);
                    }
                }
            }
        }

        public void Initialize(AddDeviceMode mode)
        {
            // Calls the form's Initialize by name through the base class, passing the mode boxed
            // as the single argument.
            InvokeMethod("Initialize", new object[] { mode });
        }

        public void Show(IWin32Window owner)
        {
            Obj.Show(owner);
        }

        public void Close()
        {
            Obj.Close();
        }
    }
}
