/*
 * Checks that Message raises PropertyChanged for Msg on a change, but not when an equal value is
 * assigned.
 */
using System.Collections.Generic;
using BindingSourceLib;
using Xunit;

public class MessageTests
{
    [Fact]
    public void MsgNotifiesOnceAndNotForAnEqualValue()
    {
        Message display = new Message();
        List<string> names = new List<string>();
        display.PropertyChanged += (s, e) => names.Add(e.PropertyName);

        display.Msg = "Closing in 2 secs ...";
        // Equal string, so names must still hold one entry.
        display.Msg = "Closing in 2 secs ...";

        Assert.Equal(new[] { "Msg" }, names);
        Assert.Equal("Closing in 2 secs ...", display.Msg);
    }
}
