/*
 * Tests that an AxSRV control with no live ActiveX instance throws on its methods, that
 * SRVServer's events reach the control's handlers through an AxSRVEventMulticaster advised on the
 * server's connection point, and that raising events with no handler added is harmless. Servers
 * are made through SRVLibTests.NewServer, so the factory that class registers is installed first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using AxSRVLib;
using SRVLib;
using Stubs;
using Xunit;

public class AxSRVLibTests
{
    [Fact]
    public void ACallBeforeTheControlExistsThrowsNamingTheMethod()
    {
        using (AxSRV control = new AxSRV())
        {
            // The control is never created here, so every wrapped call throws, and the exception
            // text names the method that was called.
            var connect = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.Connect());
            Assert.Contains("Connect", connect.ToString());
            float data = 0;
            var getData = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.GetData(0, 0, 0, 1, ref data));
            Assert.Contains("GetData", getData.ToString());
        }
    }

    [Fact]
    public void TheServersEventsReachTheControlsHandlers()
    {
        SRV srv = SRVLibTests.NewServer();
        using (AxSRV control = new AxSRV())
        {
            var seen = new List<string>();
            control.Modify += (sender, e) => seen.Add($"{sender == control} Modify {e.globalPar}");
            control.FileMode += (sender, e) => seen.Add($"{sender == control} FileMode {e.reading}");
            control.StartFile += (sender, e) => seen.Add($"{sender == control} StartFile {e.start}");
            control.SetTime += (sender, e) => seen.Add($"{sender == control} SetTime {e.gltime}");
            Guid iid = typeof(_DSRVEvents).GUID;
            ((IConnectionPointContainer)srv).FindConnectionPoint(ref iid, out IConnectionPoint point);
            // The multicaster is advised straight on the server's connection point and not through
            // the control. The control has no live ActiveX instance, so this is the only path by
            // which its events fire.
            point.Advise(new AxSRVEventMulticaster(control), out int cookie);
            srv.TalkAbout(4, 1);
            SRVServer.PlayFile(2, 0.25f);
            point.Unadvise(cookie);
            // One Modify comes from TalkAbout(4, 1), then PlayFile(2, 0.25f) gives FileMode 1,
            // StartFile 1, one SetTime per time and FileMode 0. Each entry starts with True
            // because sender is the control itself.
            Assert.Equal(new[] { "True Modify 4", "True FileMode 1", "True StartFile 1", "True SetTime 0.25", "True FileMode 0" }, seen);
        }
    }

    [Fact]
    public void TheMulticasterWithNoHandlerThrowsNothing()
    {
        using (AxSRV control = new AxSRV())
        {
            // No handler is added to the control, so each call checks that an empty event list is
            // skipped and not invoked.
            var multicaster = new AxSRVEventMulticaster(control);
            multicaster.Modify(1);
            multicaster.FileMode(1);
            multicaster.StartFile(1);
            multicaster.SetTime(1);
        }
    }
}
