/*
 * Declares delegates for value changes and strategy deletion, which take no arguments, plus
 * CustomerEvent, which takes the usual sender and EventArgs pair.
 */
using NorraTor.Common;

namespace CymeLix.view.Controls
{
    public delegate void ValueChanged();
    public delegate void ValueChangedEventHandler();
    public delegate void DeleteStrategyEventHandler();
    public delegate void CustomerEvent(object sender, System.EventArgs e);
    public delegate void SpecifyValueChangedEventHandler();
}
