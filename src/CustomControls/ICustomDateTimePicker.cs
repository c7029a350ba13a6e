/*
 * Date-time picker contract: a DateTime value and an enabled flag.
 */
namespace LanneRia.CustomControls
{
    using System;

    public interface ICustomDateTimePicker
    {
        DateTime Value { get; set; }
        bool Enabled { get; set; }
    }
}
