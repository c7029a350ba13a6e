// Stand-in for the missing TelriRo library: library-neutral message box results, buttons,
// default buttons and icons (FormUtils maps them to the WinForms ones).
namespace TelriRo.Applications.MessageBoxes
{
    public enum MessageResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    public enum MessageButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }

    public enum MessageButtonDefaults
    {
        Button1,
        Button2,
        Button3
    }

    public enum MessageTypes
    {
        None,
        Error,
        Info,
        Question,
        Warning
    }
}
