/*
 * Looks up Style and GroupStyle objects by key in one ResourceDictionary. The dictionary is loaded
 * from the theme assembly's DataGrid styles on first use and cached in a static field for all
 * later calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Zallevia.Robotics.DataGrid
{
    public static class StyleManager
    {
        private static ResourceDictionary _stylesResourceDictionary;

        public static Style GetStyleByName(string name)
        {
            // The as cast yields null when the entry under that key is not a Style.
            return StylesResourceDictionary[name] as Style;
        }

        public static GroupStyle GetGroupStyleByName(string name)
        {
            return StylesResourceDictionary[name] as GroupStyle;
        }

        private static ResourceDictionary StylesResourceDictionary
        {
            get
            {
                if(_stylesResourceDictionary == null) { 
                    _stylesResourceDictionary = new ResourceDictionary() { Source = new Uri("/Zallevia.Theme;component/DataGrid/Styles.xaml", UriKind.RelativeOrAbsolute) };
                }
                return _stylesResourceDictionary;
            }
        }
    }
}
