/*
 * Overrides the clipboard step of the list copy command so that a busy clipboard is tried again
 * instead of failing at once.
 */
using System;

using TelriRo.Applications.Commands;
using TelriRo.Applications.Lists;

using LanneRia.CustomControls;

namespace LanneRia.Commands
{
    public class ListControlCopy : BaseListControlCopy
    {
        public ListControlCopy(IListControl listControl)
            : base(listControl)
        {
        }

        protected override void CopyToClipboard(Object selectionDataObject)
        {
            // Anything that is not a DataObject, including null, is ignored and nothing is copied.
            System.Windows.Forms.DataObject clipData = selectionDataObject as System.Windows.Forms.DataObject;

            if (clipData != null)
            {
                // Capable of multiple attempts with sleeps in case other application has locked clipboard
                Int32 attemptCount = 4;
                while (true)
                {
                    // The counter drops before each try, which gives four attempts with a 100 ms
                    // pause after each of the first three failures. The fourth failure is traced
                    // and swallowed, so no exception leaves the method. Passing true keeps the
                    // data on the clipboard after the application exits.
                    attemptCount--;
                    try
                    {
                        System.Windows.Forms.Clipboard.SetDataObject(clipData, true);
                        break;
                    }
                    catch (Exception e)
                    {
                        if (attemptCount > 0)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                        else
                        {
                            TelriRo.Diagnostics.Trace2.WriteLine("Clipboard operation failed:");
                            TelriRo.Diagnostics.Trace2.WriteException(e);
                            break;
                        }
                    }
                }
            }
        }
    }
}
