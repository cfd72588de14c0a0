/*
 * Base view model for menu entries. Header and Icon raise change notifications only when they
 * really change. The effective Visibility combines a local value with an internal override, and
 * the override wins whenever it is set. When the effective value changes, the item notifies
 * bindings and asks its Parent to Refresh, and derived items supply that behaviour through
 * InnerRefresh. TrimName turns Name into a PascalCase identifier made of letters, digits and
 * underscores.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    [DebuggerDisplay("{Name}, {Visibility}")]
    public abstract class MenuItemViewModelBase : BindableBase, IDisposable
    {
        /// <summary>
        /// Only spaces are split on, because TrimName first turns every other disallowed character
        /// into a space.
        /// </summary>
        private static readonly char[] _separator = {' '};

        private string _header;
        private Visibility _visibility;
        private Visibility? _visibilityOverride;
        private object _icon;

        public abstract void Dump(Action<string> dumpAction, int level = 0);

        public string Header
        {
            get => _header;
            set
            {
                if (value == _header)
                    return;
                _header = value;
                OnPropertyChanged();
            }
        }

        public object Icon
        {
            get => _icon;
            set
            {
                if (value == _icon)
                    return;
                _icon = value;
                OnPropertyChanged();
            }
        }

        public Visibility Visibility
        {
            get => _visibilityOverride ?? _visibility;
            set
            {
                // This compares against the stored value, not the effective one, so while an
                // override is set the new value is stored but no notification or parent refresh
                // fires.
                if (value == _visibility)
                    return;

                var oldVisibility = Visibility;
                _visibility = value;
                if (Visibility == oldVisibility)
                    return;
                OnPropertyChanged();
                Parent?.Refresh();
            }
        }

        public string Name { get; protected set; }

        public string TrimName()
        {
            // For example "3d view-mode" becomes "3d view mode" and splits into 3d, view and mode.
            // The leading digit gets an underscore and each part is capitalised, giving
            // "_3dViewMode".
            var parts = Regex.Replace(Name, "[^a-zA-Z0-9_]", " ", RegexOptions.Compiled)
                             .Split(_separator, StringSplitOptions.RemoveEmptyEntries)
                             .Select(p => new StringBuilder(p)).ToArray();
            // This is reached when Name has no letters, digits or underscores at all, such as "--
            // ".
            if (parts.Length == 0)
            {
                return "InvalidName";
            }

            if (!char.IsLetter(parts[0][0]))
            {
                parts[0].Insert(0, '_');
            }
            
            foreach (var part in parts)
            {
                part[0] = char.ToUpper(part[0]);
            }

            var res = new StringBuilder();
            foreach (var part in parts)
            {
                res.Append(part);
            }

            return res.ToString();
        }

        internal Visibility? VisibilityOverride
        {
            get => _visibilityOverride;
            set
            {
                if (value == _visibilityOverride)
                    return;

                var oldVisibility = Visibility;
                _visibilityOverride = value;
                // The override's own change is always announced, but Visibility only when the
                // effective value moved.
                OnPropertyChanged();
                if (Visibility == oldVisibility)
                    return;
                OnPropertyChanged(nameof(Visibility));
                Parent?.Refresh();
            }
        }

        public void Refresh()
        {
            InnerRefresh();
        }

        protected virtual void InnerRefresh()
        {
        }

        public MenuItemViewModelBase Parent { get; set; }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
