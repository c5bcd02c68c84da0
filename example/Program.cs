// Uses SRVLib and AxSRVLib as a Windows program would, once for each job, against the server's
// stand-in (stubs/SRVServer), and prints what comes back.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using AxSRVLib;
using SRVLib;

/// <summary>
/// The steps run in order and some depend on earlier ones: the factory is registered before new
/// SRV(), SetChanDac takes DAC 0 before PutData writes to it, and the event provider is disposed
/// last.
/// </summary>
static class Program
{
    /// <summary>
    /// libc's mmap and munmap are used only to get a buffer whose address fits in an int, because
    /// GetDataNet and PutDataNet take the buffer's address as an int.
    /// </summary>
    [DllImport("libc")]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    static extern int munmap(IntPtr addr, UIntPtr length);

    static void Main()
    {
        // This has to come before new SRV(). The factory it installs is what answers SRVClass's
        // CLSID, so without it creation fails.
        Stubs.SRVServer.Register();

        // 1: create, connect
        SRV srv = new SRV();
        Console.WriteLine($"Connect {srv.Connect()}, order {srv.OrderConnected()}");

        // 2: the channel table
        int quan = srv.QuanChan();
        Console.WriteLine($"{quan} channels, {srv.QuanDSP()} DSPs, {srv.QuanPhChan(0)} on DSP 0, buffer {srv.BufferSize()}");
        for (int ch = 0; ch < quan; ch++)
        {
            int id = 0;
            // IdChan hands the id back through the ref argument. Its return value is only a
            // status, and it is ignored here.
            srv.IdChan(ch, ref id);
            // The attenuation is set before the line is built, so GetAttenuation shows 2 and
            // SRVServer's CurLevel sine is half its full amplitude.
            srv.SetAttenuation(ch, 2);
            Console.WriteLine($"  {ch}: {srv.Commentary(ch)} [{srv.Conversion(ch)}] {srv.Frequency(ch)} Hz, {srv.MinLevel(ch)}..{srv.MaxLevel(ch)}, ref {srv.Reference(ch)}, level {srv.CurLevel(ch)}, shift {srv.ShifLevel(ch)}, AFCH {srv.AFCH(ch)}, "
                + $"PrusEna {srv.PrusEna(ch)}, ADC {srv.TypeAdc(ch)}, DSP {srv.NumDSP(ch)}, phys {srv.NumPhChan(ch)}, module {srv.NumModule(ch)}, id {id}, attenuation {srv.GetAttenuation(ch)}");
        }

        // 3: a block of samples of channel 0, three ways
        double time = srv.CurrentTime(0);
        const int size = 8;
        float[] buf = new float[size];
        Console.WriteLine($"Pointer {srv.Pointer(0, 0)}, NullPointer {srv.NullPointer(0, 0)}, time {time:F3}");
        // GetData writes size floats from buf[0] onward, so buf must hold at least size elements.
        // Passing ref buf[0] hands over the whole array.
        Console.WriteLine($"GetData {srv.GetData(0, 0, time, size, ref buf[0])}: {string.Join(" ", buf)}");
        object datvar = null;
        // GetDataVar puts a new array into the object ref, and it is cast back to float[] here.
        Console.WriteLine($"GetDataVar {srv.GetDataVar(0, 0, time, size, ref datvar)}: {string.Join(" ", (float[])datvar)}");
        UIntPtr bytes = (UIntPtr)(size * sizeof(float));
        // The hint address asks for memory low enough that its address fits in an int.
        IntPtr low = mmap((IntPtr)0x10000000, bytes, 3, 0x22, -1, IntPtr.Zero);
        // mmap reports failure as -1, which the check for more than zero rules out. An address
        // above int.MaxValue would be cut off by the (int) casts below.
        bool fits = low.ToInt64() > 0 && low.ToInt64() < int.MaxValue;
        if (fits)
        {
            float[] net = new float[size];
            int status = srv.GetDataNet(0, 0, time, size, (int)low);
            Marshal.Copy(low, net, 0, size);
            Console.WriteLine($"GetDataNet {status}: {string.Join(" ", net)}");
        }
        else
        {
            Console.WriteLine("GetDataNet and PutDataNet skipped: no buffer below 2 GiB");
        }

        // 4: a DAC output channel
        int dacId = 0;
        // Interpolation runs left to right, so IsFreeChanDac reads 1 before SetChanDac and 0 after
        // it. ConnectDac must come first, or SetChanDac fails.
        Console.WriteLine($"DAC: {srv.MaxQuanChanDac()} channels, ConnectDac {srv.ConnectDac(0)}, free {srv.IsFreeChanDac(0)}, SetChanDac {srv.SetChanDac(0)}, free {srv.IsFreeChanDac(0)}, "
            + $"{srv.FrequencyDac(0)} Hz, IdChanDac {srv.IdChanDac(0, ref dacId)} id {dacId}");
        // PutDataNet reads its floats from low, which still holds the samples GetDataNet copied
        // there.
        Console.WriteLine($"PutData to DAC 0: {srv.PutData(0, time, size, ref buf[0])}" + (fits ? $", PutDataNet {srv.PutDataNet(0, time, size, (int)low)}" : ""));
        Console.WriteLine($"RemChanDac {srv.RemChanDac(0)}, DisconnectDac {srv.DisconnectDac(0)}");
        if (fits)
        {
            // The page is unmapped only after PutDataNet, which reads from it.
            munmap(low, bytes);
        }

        // 5: a virtual channel
        int vch = srv.ConnectVrtCh(1), vid = 0;
        // An empty comment lets the server supply its own name. VrtChnInfo takes both strings by
        // ref and writes back what it used.
        string comment = "", unit = "V";
        int info = srv.VrtChnInfo(vch, ref comment, ref unit, 100, 10, -10, 0);
        float[] written = { 1, 2, 3, 4 }, back = new float[4];
        // At 100 Hz, time 1 ends at sample index 100, so the four values go to indices 97 to 100.
        // GetData at decade 0 and the same time reads those indices back: 1 2 3 4.
        int put = srv.PutData(vch, 1, 4, ref written[0]);
        int get = srv.GetData(vch, 0, 1, 4, ref back[0]);
        Console.WriteLine($"Virtual channel {vch}: VrtChnInfo {info} named '{comment}' [{unit}], IdChanVirt {srv.IdChanVirt(vch, ref vid)} id {vid}, PutData {put}, GetData {get}: {string.Join(" ", back)}, channels {srv.QuanChan()}");
        // DisconnectVrtCh removes every virtual channel, so QuanChan falls back to the ADC count.
        Console.WriteLine($"DisconnectVrtCh {srv.DisconnectVrtCh()}, channels {srv.QuanChan()}");

        // 6: a module's digital lines
        srv.SetDigOutEnable(0, 0x0F);
        srv.SetDigOutput(0, 0x35);
        // SRVServer's input returns output AND enable, so 0x35 with enable 0x0F reads 0x5.
        Console.WriteLine($"Digital: enable {srv.GetDigOutEnable(0):X}, output {srv.GetDigOutput(0):X}, input {srv.GetDigInput(0):X}");

        // 7: PWM
        float[] coefficients = { 0.5f, 0.1f, 0.01f };
        // StartPWM(0, 1) sets bit 1, so the enable mask reads 2, and StopPWM clears it back to 0.
        Console.WriteLine($"PWM: SetFreqPWM {srv.SetFreqPWM(0, 1000, 100)}, SetOnDutyPWM {srv.SetOnDutyPWM(0, 1, 25, 0)}, RegulatorPWM {srv.RegulatorPWM(0, ref coefficients[0], coefficients.Length)}, "
            + $"StartPWM {srv.StartPWM(0, 1)}, enable {srv.GetPWMEnable(0)}, StopPWM {srv.StopPWM(0, 1)}, enable {srv.GetPWMEnable(0)}");

        // 8: housekeeping
        srv.AboutBox();
        object point = new object();
        Console.WriteLine($"SetSrvWin {srv.SetSrvWin(new object())}, PointAllInfo {srv.PointAllInfo(ref point)}, NumFileUsed(1) {srv.NumFileUsed(1)}");

        // 9: the server's events through the event provider, as the runtime creates it
        ComEventInterfaceAttribute events = typeof(_DSRVEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
        // The provider type is internal, so NonPublic is needed to reach its constructor, which
        // takes the SRV object.
        _DSRVEvents_Event provider = (_DSRVEvents_Event)Activator.CreateInstance(events.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { srv }, null);
        provider.Modify += p => Console.WriteLine($"  event Modify({p})");
        provider.FileMode += r => Console.WriteLine($"  event FileMode({r})");
        provider.StartFile += s => Console.WriteLine($"  event StartFile({s})");
        provider.SetTime += t => Console.WriteLine($"  event SetTime({t})");
        // TalkAbout runs, and raises Modify(1), while the string is still being built, so the
        // event line prints before this one.
        Console.WriteLine($"TalkAbout {srv.TalkAbout(1, 5)}; playing file 1:");
        // Each handler above prints FileMode(1), StartFile(1), SetTime(0.5), SetTime(1) and
        // FileMode(0), in that order.
        Stubs.SRVServer.PlayFile(1, 0.5f, 1.0f);
        Console.WriteLine($"NumFileUsed(1) {srv.NumFileUsed(1)}");

        // 10, 11: the AxSRV control
        AxSRV control = new AxSRV();
        try
        {
            // The control's ActiveX instance has not been created, so Connect throws
            // InvalidActiveXStateException.
            control.Connect();
        }
        catch (System.Windows.Forms.AxHost.InvalidActiveXStateException e)
        {
            Console.WriteLine($"AxSRV before the control exists: {e}");
        }
        Guid iid = typeof(_DSRVEvents).GUID;
        ((IConnectionPointContainer)srv).FindConnectionPoint(ref iid, out IConnectionPoint point2);
        point2.Advise(new AxSRVEventMulticaster(control), out int cookie);
        control.Modify += (sender, e) => Console.WriteLine($"  AxSRV Modify({e.globalPar}) from {sender.GetType().Name}");
        control.FileMode += (sender, e) => Console.WriteLine($"  AxSRV FileMode({e.reading})");
        control.StartFile += (sender, e) => Console.WriteLine($"  AxSRV StartFile({e.start})");
        control.SetTime += (sender, e) => Console.WriteLine($"  AxSRV SetTime({e.gltime})");
        Console.WriteLine("TalkAbout(2, 7) and file 2 with the control advised:");
        srv.TalkAbout(2, 7);
        // Both the provider's handlers and the control's handlers print for these events, since
        // both are advised.
        Stubs.SRVServer.PlayFile(2, 0.25f);
        // Unadvise needs the same cookie that Advise gave out.
        point2.Unadvise(cookie);

        // last: disconnect and dispose the provider
        Console.WriteLine($"Disconnect {srv.Disconnect()}, order {srv.OrderConnected()}");
        ((IDisposable)provider).Dispose();
        Console.WriteLine("Done");
    }
}
