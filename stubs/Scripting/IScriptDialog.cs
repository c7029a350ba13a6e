// Stand-in for the missing TelriRo library: the dialog that scripts build and drive by control name.
using System;
using System.Windows.Forms;

namespace TelriRo.Scripting
{
    public interface IScriptDialog
    {
        void ShowDialog(bool modal);
        void CloseDialog();
        void SetSize(int width, int height);
        void SetTitle(string title);
        void SetIcon(string filename);

        object GetValue(string name);
        void SetValue(string name, object value);
        void SetTooltip(string name, string tooltip);
        bool GetEnabled(string name);
        void SetEnabled(string name, bool enabled);
        void SetItems(string name, string[] items);
        string[] GetItems(string name);

        Control AddRow();
        void EndRow();
        Control AddTabControl(string name, int width, int height);
        void EndTabControl();
        Control AddTabPage(string text);
        void EndTabPage();
        Control AddGroupBox(string name, string text, bool collapsible);
        void EndGroupBox(bool isCollapsed);
        void EndGroupBox(bool isCollapsed, int newWidth);
        void ShowGroupBoxMenu();
        void CollapseAll();
        void ExpandAll();
        void Invert();

        IScriptControl AddControl(string name, string type, object value);
        IScriptControl AddControl(string name, string type, object value, string tooltip);
        IScriptControl AddControl(string name, string type, object value, int width, int height);
        IScriptControl AddControl(string name, string type, object value, int width, int height, string tooltip);

        IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment);
        IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, string tooltip);
        IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height);
        IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height, string tooltip);

        IScriptControl AddSelectionControl(string name, string type, object value, string filter);
        IScriptControl AddSelectionControl(string name, string type, object value, string filter, string tooltip);
        IScriptControl AddSelectionControl(string name, string type, object value, string filter, int width, int height);
        IScriptControl AddSelectionControl(string name, string type, object value, string filter, int width, int height, string tooltip);

        IScriptControl AddComboControl(string name, string type, object value, string[] items);
        IScriptControl AddComboControl(string name, string type, object value, string[] items, string tooltip);
        IScriptControl AddComboControl(string name, string type, object value, string[] items, int width, int height);
        IScriptControl AddComboControl(string name, string type, object value, string[] items, int width, int height, string tooltip);

        IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName);
        IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, string tooltip);
        IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, int width, int height);
        IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, int width, int height, string tooltip);
        IScriptControl AddRadioControl(string name, string type, object value, string groupName);
        IScriptControl AddRadioControl(string name, string type, object value, string groupName, int width, int height);

        string ShowOpenFileBrowser(string initialFilename, string filter, int filterIndex);
        string[] ShowMultiOpenFileBrowser(string initialFilename, string filter, int filterIndex);
        string ShowSaveFileBrowser(string initialFilename, string filter, int filterIndex);
        string ShowFolderBrowser(string initialPath);

        void LoadSettings(string filename, string[] controlNames);
        void SaveSettings(string filename, string[] controlNames);
        void LoadTooltips(string filename);
    }
}
