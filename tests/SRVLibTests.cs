/*
 * Tests SRVLib against SRVServer: creating and connecting through SRVClass, reading the channel
 * table and sample blocks, DAC output, virtual channels, digital lines, PWM and the event
 * provider's add, remove and Dispose rules. SRVServer keeps static state shared by every server
 * (the server list, the connection count and the file in use), so the assembly attribute turns off
 * parallel tests. Each test creates its own server through NewServer and gets the event provider
 * the way the runtime does.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using SRVLib;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SRVLibTests
{
    /// <summary>
    /// The static constructor runs before the first use of this class, including AxSRVLibTests'
    /// call to NewServer, so the factory is registered before any SRV is created.
    /// </summary>
    static SRVLibTests() => SRVServer.Register();

    internal static SRV NewServer() => new SRV();

    [DllImport("libc")]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    static extern int munmap(IntPtr addr, UIntPtr length);

    /// <summary>A page below 2 GiB, so that its address fits GetDataNet's and PutDataNet's int.</summary>
    static IntPtr LowBuffer()
    {
        // The hint address asks for a page low enough that its address fits in an int.
        IntPtr low = mmap((IntPtr)0x10000000, (UIntPtr)4096, 3, 0x22, -1, IntPtr.Zero);
        // This fails the test if mmap returned -1 or an address too high for an int, instead of
        // passing a cut-off pointer.
        Assert.InRange(low.ToInt64(), 1, int.MaxValue);
        return low;
    }

    /// <summary>The event provider over srv, created as the runtime does for _DSRVEvents_Event.</summary>
    internal static _DSRVEvents_Event Provider(SRV srv)
    {
        // The runtime makes this provider type itself, and the type is internal, hence the
        // NonPublic binding flags.
        Type type = typeof(_DSRVEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
        return (_DSRVEvents_Event)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { srv }, null);
    }

    [Fact]
    public void CreatesConnectsAndDisconnectsThroughTheCoclass()
    {
        SRV srv = NewServer();
        Assert.IsType<SRVClass>(srv);
        Assert.Equal(0, srv.Connect());
        Assert.True(srv.OrderConnected() > 0);
        Assert.Equal(0, srv.Disconnect());
        Assert.Equal(0, srv.OrderConnected());
    }

    [Fact]
    public void ReadsTheChannelTable()
    {
        SRVClass srv = new SRVClass();
        int quan = srv.QuanChan(), id = -1;
        Assert.True(quan > 0);
        // In SRVServer the four ADC channels are split two per DSP, so the two counts add up to
        // QuanChan.
        Assert.Equal(quan, srv.QuanPhChan(0) + srv.QuanPhChan(1));
        Assert.Equal(2, srv.QuanDSP());
        Assert.True(srv.BufferSize() > 0);
        Assert.Equal("ADC 2", srv.Commentary(1));
        Assert.Equal("mV", srv.Conversion(1));
        // Channel 1 runs at 1000 * (1 + 1 % 2) = 2000 Hz, and AFCH gives half of that as the band:
        // 0-1000 Hz.
        Assert.Equal(2000f, srv.Frequency(1));
        Assert.Equal("0-1000 Hz", srv.AFCH(1));
        Assert.Equal(-srv.MinLevel(1), srv.MaxLevel(1));
        Assert.True(srv.Reference(1) > 0);
        Assert.InRange(srv.CurLevel(1), srv.MinLevel(1) + srv.ShifLevel(1), srv.MaxLevel(1) + srv.ShifLevel(1));
        // Channel 1 gives PrusEna 1 as an ADC channel, 16-bit ADC, DSP 1 / 2 = 0, physical channel
        // 1 % 2 = 1 and module 0.
        Assert.Equal(new[] { 1, 16, 0, 1, 0 }, new[] { srv.PrusEna(1), srv.TypeAdc(1), srv.NumDSP(1), srv.NumPhChan(1), srv.NumModule(1) });
        Assert.Equal(0, srv.IdChan(1, ref id));
        Assert.True(id > 0);
        Assert.Equal(0, srv.SetAttenuation(1, 4));
        Assert.Equal(4f, srv.GetAttenuation(1));
    }

    [Fact]
    public void ReadsABlockOfSamplesThreeWays()
    {
        SRV srv = NewServer();
        // SRVServer computes ADC samples from the time, so a time one second ahead still reads
        // without error.
        double time = srv.CurrentTime(0) + 1;
        Assert.InRange(srv.Pointer(0, 1), 0, srv.BufferSize() - 1);
        // Channel 0 at 1000 Hz with decade 1 counts 100 samples per second, so the wrap count
        // stays 0 until 65536 samples have passed.
        Assert.Equal(0, srv.NullPointer(0, 1));
        float[] buf = new float[16];
        object datvar = null;
        Assert.Equal(0, srv.GetData(0, 1, time, buf.Length, ref buf[0]));
        Assert.Equal(0, srv.GetDataVar(0, 1, time, buf.Length, ref datvar));
        Assert.Equal((float[])datvar, buf);
        // All 16 values are distinct, which shows a sine was read and not a constant.
        Assert.Equal(buf.Length, new HashSet<float>(buf).Count);
        float[] net = new float[buf.Length];
        IntPtr low = LowBuffer();
        try
        {
            Assert.Equal(0, srv.GetDataNet(0, 1, time, net.Length, (int)low));
            Marshal.Copy(low, net, 0, net.Length);
        }
        finally
        {
            munmap(low, (UIntPtr)4096);
        }
        Assert.Equal(buf, net);
    }

    [Fact]
    public void WritesToADacOutputChannel()
    {
        SRV srv = NewServer();
        float[] data = { 1, 2, 3 };
        int id = 0;
        Assert.Equal(2, srv.MaxQuanChanDac());
        // Before ConnectDac and SetChanDac the DAC channel is not taken, so PutData returns a
        // negative status.
        Assert.True(srv.PutData(1, 0, data.Length, ref data[0]) < 0);
        Assert.Equal(0, srv.ConnectDac(0));
        Assert.Equal(1, srv.IsFreeChanDac(1));
        Assert.Equal(0, srv.SetChanDac(1));
        Assert.Equal(0, srv.IsFreeChanDac(1));
        Assert.True(srv.FrequencyDac(1) > 0);
        Assert.Equal(0, srv.IdChanDac(1, ref id));
        Assert.True(id > 0);
        Assert.Equal(0, srv.PutData(1, 0, data.Length, ref data[0]));
        IntPtr low = LowBuffer();
        try
        {
            // The page's contents don't matter here; only the status is checked.
            Assert.Equal(0, srv.PutDataNet(1, 0, data.Length, (int)low));
        }
        finally
        {
            munmap(low, (UIntPtr)4096);
        }
        Assert.Equal(0, srv.RemChanDac(1));
        Assert.Equal(1, srv.IsFreeChanDac(1));
        Assert.Equal(0, srv.DisconnectDac(0));
    }

    [Fact]
    public void AVirtualChannelReadsBackWhatWasWritten()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        var changes = new List<int>();
        provider.Modify += changes.Add;
        int vch = srv.ConnectVrtCh(1), id = 0;
        string comment = "", unit = "V";
        // The new virtual channel is numbered after every existing channel. Only ConnectVrtCh's
        // table-change event has arrived so far.
        Assert.Equal(srv.QuanChan() - 1, vch);
        Assert.Equal(new[] { SRVServer.ChannelTableChanged }, changes);
        Assert.Equal(0, srv.VrtChnInfo(vch, ref comment, ref unit, 100, 10, -10, 0));
        Assert.Equal("Virtual " + vch, comment);
        Assert.Equal(comment, srv.Commentary(vch));
        Assert.Equal(100f, srv.Frequency(vch));
        Assert.Equal(0, srv.IdChanVirt(vch, ref id));
        Assert.True(id > 0);
        float[] written = { 1.5f, -2, 3, 4 }, back = new float[4];
        // At 100 Hz, time 2 ends at index 200, so the values go to indices 197 to 200, and GetData
        // at decade 0 and the same time reads them back.
        Assert.Equal(0, srv.PutData(vch, 2, written.Length, ref written[0]));
        Assert.Equal(0, srv.GetData(vch, 0, 2, back.Length, ref back[0]));
        Assert.Equal(written, back);
        Assert.Equal(0, srv.DisconnectVrtCh());
        // After DisconnectVrtCh the channel count is back to what it was, which is also the number
        // the virtual channel had.
        Assert.Equal(vch, srv.QuanChan());
        ((IDisposable)provider).Dispose();
    }

    [Fact]
    public void SetsAndReadsAModulesDigitalLines()
    {
        SRV srv = NewServer();
        Assert.Equal(0, srv.SetDigOutEnable(1, 0x0F));
        Assert.Equal(0, srv.SetDigOutput(1, 0x35));
        Assert.Equal(0x0F, srv.GetDigOutEnable(1));
        Assert.Equal(0x35, srv.GetDigOutput(1));
        // The input reads output AND enable: 0x35 & 0x0F = 0x05.
        Assert.Equal(0x05, srv.GetDigInput(1));
    }

    [Fact]
    public void SetsStartsAndStopsPwm()
    {
        SRV srv = NewServer();
        float[] coefficients = { 0.5f, 0.1f };
        Assert.Equal(0, srv.SetFreqPWM(0, 1000, 100));
        Assert.Equal(0, srv.SetOnDutyPWM(0, 2, 25, 0));
        Assert.Equal(0, srv.RegulatorPWM(0, ref coefficients[0], coefficients.Length));
        Assert.Equal(0, srv.StartPWM(0, 2));
        // Starting channel 2 sets bit 2 of the enable mask: 1 << 2 = 4.
        Assert.Equal(4, srv.GetPWMEnable(0));
        Assert.Equal(0, srv.StopPWM(0, 2));
        Assert.Equal(0, srv.GetPWMEnable(0));
    }

    [Fact]
    public void Housekeeping()
    {
        SRV srv = NewServer();
        object point = new object();
        srv.AboutBox();
        Assert.Equal(0, srv.SetSrvWin(new object()));
        Assert.Equal(0, srv.PointAllInfo(ref point));
        Assert.Equal(0, srv.TalkAbout(3, 9));
        // PlayFile with no times still records file 7 as in use, so NumFileUsed(7) is 1 and
        // NumFileUsed(6) is 0.
        SRVServer.PlayFile(7);
        Assert.Equal(1, srv.NumFileUsed(7));
        Assert.Equal(0, srv.NumFileUsed(6));
    }

    [Fact]
    public void DeliversTheServersEventsThroughTheProvider()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        var seen = new List<string>();
        provider.Modify += p => seen.Add("Modify " + p);
        provider.FileMode += r => seen.Add("FileMode " + r);
        provider.StartFile += s => seen.Add("StartFile " + s);
        provider.SetTime += t => seen.Add("SetTime " + t);
        // This handler creates another server during PlayFile. PlayFile walks a copy of the server
        // list, so the new server doesn't break the loop and gets no events from this play.
        provider.FileMode += r => NewServer();
        srv.TalkAbout(2, 5);
        SRVServer.PlayFile(1, 0.5f);
        ((IDisposable)provider).Dispose();
        Assert.Equal(new[] { "Modify 2", "FileMode 1", "StartFile 1", "SetTime 0.5", "FileMode 0" }, seen);
    }

    [Fact]
    public void EachKindGoesOnlyToItsOwnHandlers()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        int modify = 0, setTime = 0;
        provider.Modify += p => modify++;
        provider.SetTime += t => setTime++;
        // Two times give two SetTime events and no Modify. Only TalkAbout raises Modify.
        SRVServer.PlayFile(1, 1, 2);
        Assert.Equal(0, modify);
        Assert.Equal(2, setTime);
        srv.TalkAbout(1, 1);
        Assert.Equal(1, modify);
        Assert.Equal(2, setTime);
        ((IDisposable)provider).Dispose();
    }

    [Fact]
    public void AHandlerAddedTwiceIsCalledTwiceAndNeedsTwoRemoves()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        int calls = 0;
        _DSRVEvents_ModifyEventHandler handler = p => calls++;
        provider.Modify += handler;
        // Each add counts separately, so one TalkAbout calls the handler twice, and each remove
        // takes away one registration.
        provider.Modify += handler;
        srv.TalkAbout(1, 1);
        Assert.Equal(2, calls);
        provider.Modify -= handler;
        srv.TalkAbout(1, 1);
        Assert.Equal(3, calls);
        provider.Modify -= handler;
        srv.TalkAbout(1, 1);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void ARemoveWithNoMatchChangesNothing()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        int calls = 0;
        // Removing a handler that was never added changes nothing. The remove on the next lines
        // uses a new lambda, a different delegate, so the StartFile handler stays and PlayFile(1)
        // counts it once.
        provider.FileMode -= r => calls++;
        provider.StartFile += s => calls++;
        provider.StartFile -= s => calls++;
        provider.FileMode -= r => calls++;
        SRVServer.PlayFile(1);
        Assert.Equal(1, calls);
        ((IDisposable)provider).Dispose();
    }

    [Fact]
    public void TheLastRemoveReleasesTheConnectionPointAndALaterAddFindsItAgain()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        // The connection point is a private field, read by reflection to see when it is held and
        // when it is released.
        FieldInfo connectionPoint = provider.GetType().GetField("m_ConnectionPoint", BindingFlags.Instance | BindingFlags.NonPublic);
        int calls = 0;
        _DSRVEvents_SetTimeEventHandler handler = t => calls++;
        provider.SetTime += handler;
        Assert.NotNull(connectionPoint.GetValue(provider));
        provider.SetTime -= handler;
        Assert.Null(connectionPoint.GetValue(provider));
        // With the connection point released, no sink is advised, so this play reaches no handler.
        SRVServer.PlayFile(1, 3);
        Assert.Equal(0, calls);
        provider.SetTime += handler;
        SRVServer.PlayFile(1, 3);
        Assert.Equal(1, calls);
        ((IDisposable)provider).Dispose();
    }

    [Fact]
    public void DisposeUnadvisesEverySink()
    {
        SRV srv = NewServer();
        _DSRVEvents_Event provider = Provider(srv);
        int calls = 0;
        provider.Modify += p => calls++;
        provider.FileMode += r => calls++;
        ((IDisposable)provider).Dispose();
        srv.TalkAbout(1, 1);
        SRVServer.PlayFile(1);
        // Dispose has unadvised both sinks, so neither TalkAbout nor PlayFile reaches a handler.
        Assert.Equal(0, calls);
        ((IDisposable)Provider(srv)).Dispose();
    }
}
