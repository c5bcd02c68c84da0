// The data-acquisition server's plain stand-in. The real server is an ActiveX control driving
// acquisition hardware and can't be had here; this class answers SRVLib's _DSRV calls from a small
// in-memory state and raises _DSRVEvents through its connection point. Register() installs its
// factory in the COM runtime's stand-in (../ole32.c), so that new SRV() creates one of these.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using SRVLib;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SRVServer : _DSRV, IConnectionPointContainer, IConnectionPoint
    {
        public const int ChannelTableChanged = -1;
        const int Bad = -1;
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
        const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);
        const int Modules = 2, PwmChannels = 4, MaxVirtualChannels = 8;

        delegate int ClassFactory(ref Guid clsid, out IntPtr unknown);

        [DllImport("ole32")]
        static extern void RegisterClassFactory(ClassFactory factory);

        [DllImport("ole32")]
        static extern IntPtr WrapConnectionPoint(IntPtr inner);

        static ClassFactory factory;
        static readonly List<SRVServer> servers = new List<SRVServer>();
        static int connections, fileUsed = -1;

        /// <summary>Installs the factory that answers SRVClass's CLSID with a new server.</summary>
        public static void Register()
        {
            factory = Create;
            RegisterClassFactory(factory);
        }

        static int Create(ref Guid clsid, out IntPtr unknown)
        {
            unknown = IntPtr.Zero;
            if (clsid != typeof(SRVClass).GUID) return REGDB_E_CLASSNOTREG;
            SRVServer server = new SRVServer();
            servers.Add(server);
            unknown = Marshal.GetIUnknownForObject(server);
            return 0;
        }

        class Channel
        {
            public string Comment, Unit;
            public float Freq, Max, Min, Refer, Shift, Attenuation = 1;
            public int Module, Dsp, PhChan, Id, TypeAdc;
            public Dictionary<long, float> Written = new Dictionary<long, float>();
        }

        readonly List<Channel> adc = new List<Channel>();
        readonly List<Channel> virt = new List<Channel>();
        readonly Channel[] dac = new Channel[2];
        readonly bool[] dacTaken = new bool[2];
        readonly int[] digEnable = new int[Modules], digOutput = new int[Modules];
        readonly int[] pwmEnable = new int[Modules], pwmRate = new int[Modules], pwmPeriod = new int[Modules];
        readonly int[,] pwmOnDuty = new int[Modules, PwmChannels], pwmShift = new int[Modules, PwmChannels];
        readonly float[][] regulator = new float[Modules][];
        readonly int[] globals = new int[16];
        readonly Dictionary<int, _DSRVEvents> sinks = new Dictionary<int, _DSRVEvents>();
        readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        int order, nextCookie, nextId = 100;
        bool dacConnected;
        object window, info;

        public SRVServer()
        {
            for (int i = 0; i < 4; i++)
            {
                adc.Add(new Channel { Comment = "ADC " + (i + 1), Unit = "mV", Freq = 1000 * (1 + i % 2), Max = 5000 >> i, Min = -(5000 >> i), Refer = 2500, Shift = 10 * i, Module = i / 2, Dsp = i / 2, PhChan = i % 2, Id = nextId++, TypeAdc = 16 });
            }
            for (int i = 0; i < dac.Length; i++)
            {
                dac[i] = new Channel { Freq = 10000, Id = nextId++ };
            }
        }

        /// <summary>
        /// The device's side: plays recorded file numFile to every server, setting each of times in
        /// turn.
        /// </summary>
        public static void PlayFile(int numFile, params float[] times)
        {
            fileUsed = numFile;
            foreach (SRVServer server in servers.ToList())
            {
                server.Raise(s => s.FileMode(1));
                server.Raise(s => s.StartFile(1));
                foreach (float t in times)
                {
                    server.Raise(s => s.SetTime(t));
                }
                server.Raise(s => s.FileMode(0));
            }
        }

        void Raise(Action<_DSRVEvents> send)
        {
            foreach (_DSRVEvents sink in sinks.Values.ToList())
            {
                send(sink);
            }
        }

        Channel Chan(int channel)
        {
            if (channel >= 0 && channel < adc.Count) return adc[channel];
            return channel >= adc.Count && channel < adc.Count + virt.Count ? virt[channel - adc.Count] : null;
        }

        Channel Dac(int channel) => channel >= 0 && channel < dac.Length ? dac[channel] : null;

        float Sample(int channel, Channel c, long index)
        {
            if (c.Written.TryGetValue(index, out float value) || channel >= adc.Count) return value;
            return c.Shift + (c.Max - c.Min) / 2 / c.Attenuation * (float)Math.Sin(2 * Math.PI * (channel + 1) * index / c.Freq);
        }

        /// <summary>The size samples at decimation 10^decade that end at time.</summary>
        float[] Read(int channel, int decade, double time, int size)
        {
            Channel c = Chan(channel);
            if (c == null || size < 0 || decade < 0) return null;
            long step = (long)Math.Pow(10, decade), last = (long)Math.Round(time * c.Freq);
            return Enumerable.Range(0, size).Select(i => Sample(channel, c, last - (size - 1 - i) * step)).ToArray();
        }

        /// <summary>Writes size samples ending at time into a virtual channel or a taken DAC channel.</summary>
        int Write(int channel, double time, int size, Func<int, float> data)
        {
            Channel c = channel >= adc.Count ? Chan(channel) : dacTaken.ElementAtOrDefault(channel) ? dac[channel] : null;
            if (c == null || size < 0) return Bad;
            long last = (long)Math.Round(time * c.Freq);
            for (int i = 0; i < size; i++)
            {
                c.Written[last - (size - 1 - i)] = data(i);
            }
            return 0;
        }

        static int Status(bool ok) => ok ? 0 : Bad;

        bool Module(int zmodule) => zmodule >= 0 && zmodule < Modules;

        bool Pwm(int zmodule, int channel) => Module(zmodule) && channel >= 0 && channel < PwmChannels;

        public void AboutBox() => Console.WriteLine($"SRV server stand-in: {adc.Count} ADC channels, {dac.Length} DAC channels, {Modules} modules");

        public int PointAllInfo(ref object point)
        {
            info = point;
            return Status(point != null);
        }

        public int Connect()
        {
            if (order == 0) order = ++connections;
            return 0;
        }

        public int Disconnect()
        {
            order = 0;
            return 0;
        }

        public int OrderConnected() => order;

        public float Frequency(int channel) => Chan(channel)?.Freq ?? 0;

        public int BufferSize() => 1 << 16;

        long Samples(int channel, int decade) => (long)(CurrentTime(channel) * Chan(channel).Freq / Math.Pow(10, decade));

        public int Pointer(int channel, int decade) => Chan(channel) == null ? Bad : (int)(Samples(channel, decade) % BufferSize());

        public int NullPointer(int channel, int decade) => Chan(channel) == null ? Bad : (int)(Samples(channel, decade) / BufferSize());

        public int QuanChan() => adc.Count + virt.Count;

        public string Commentary(int channel) => Chan(channel)?.Comment ?? "";

        public string Conversion(int channel) => Chan(channel)?.Unit ?? "";

        public float MaxLevel(int channel) => Chan(channel)?.Max ?? 0;

        public float MinLevel(int channel) => Chan(channel)?.Min ?? 0;

        public float Reference(int channel) => Chan(channel)?.Refer ?? 0;

        public float CurLevel(int channel) => Chan(channel) == null ? 0 : Read(channel, 0, CurrentTime(channel), 1)[0];

        public float ShifLevel(int channel) => Chan(channel)?.Shift ?? 0;

        public string AFCH(int channel) => Chan(channel) == null ? "" : $"0-{Chan(channel).Freq / 2} Hz";

        public int PrusEna(int channel) => Chan(channel) == null ? Bad : channel < adc.Count ? 1 : 0;

        public int TypeAdc(int channel) => Chan(channel)?.TypeAdc ?? Bad;

        public int NumDSP(int channel) => Chan(channel)?.Dsp ?? Bad;

        public int NumPhChan(int channel) => Chan(channel)?.PhChan ?? Bad;

        public int NumModule(int channel) => Chan(channel)?.Module ?? Bad;

        public int QuanDSP() => adc.Select(c => c.Dsp).Distinct().Count();

        public int QuanPhChan(int NumDSP) => adc.Count(c => c.Dsp == NumDSP);

        public int NumFileUsed(int NumFile) => NumFile < 0 ? Bad : NumFile == fileUsed ? 1 : 0;

        public int SetSrvWin(object Hwnd)
        {
            window = Hwnd;
            return 0;
        }

        public int ConnectDac(int NumberDac)
        {
            dacConnected |= NumberDac == 0;
            return Status(NumberDac == 0);
        }

        public int DisconnectDac(int NumberDac)
        {
            if (NumberDac != 0) return Bad;
            dacConnected = false;
            Array.Clear(dacTaken, 0, dacTaken.Length);
            return 0;
        }

        public int TalkAbout(int Param, int Value)
        {
            if (Param < 0 || Param >= globals.Length) return Bad;
            globals[Param] = Value;
            Raise(s => s.Modify(Param));
            return 0;
        }

        public double CurrentTime(int channel) => Chan(channel) == null ? 0 : clock.Elapsed.TotalSeconds;

        public unsafe int GetData(int channel, int decade, double time, int size, ref float data)
        {
            float[] block = Read(channel, decade, time, size);
            if (block == null) return Bad;
            fixed (float* p = &data)
            {
                Marshal.Copy(block, 0, (IntPtr)p, size);
            }
            return 0;
        }

        public int GetDataVar(int channel, int decade, double time, int size, ref object datvar)
        {
            float[] block = Read(channel, decade, time, size);
            datvar = block;
            return Status(block != null);
        }

        public int GetDataNet(int channel, int decade, double time, int size, int pData)
        {
            float[] block = Read(channel, decade, time, size);
            if (block == null) return Bad;
            Marshal.Copy(block, 0, (IntPtr)pData, size);
            return 0;
        }

        public unsafe int PutData(int channel, double time, int size, ref float data)
        {
            fixed (float* p = &data)
            {
                float* start = p;
                return Write(channel, time, size, i => start[i]);
            }
        }

        public unsafe int PutDataNet(int channel, double time, int size, int pData) => Write(channel, time, size, i => ((float*)pData)[i]);

        public int ConnectVrtCh(int NumChan)
        {
            if (NumChan < 1 || virt.Count + NumChan > MaxVirtualChannels) return Bad;
            int first = QuanChan();
            for (int i = 0; i < NumChan; i++)
            {
                virt.Add(new Channel { Comment = "", Unit = "", Freq = 1000, Id = nextId++ });
            }
            Raise(s => s.Modify(ChannelTableChanged));
            return first;
        }

        public int DisconnectVrtCh()
        {
            if (virt.Count == 0) return Bad;
            virt.Clear();
            Raise(s => s.Modify(ChannelTableChanged));
            return 0;
        }

        /// <summary>Describes a virtual channel; an empty comment or unit is replaced by the server's own.</summary>
        public int VrtChnInfo(int virtchannel, ref string comment, ref string Conversion, float freq, float MaxLevel, float MinLevel, float refer)
        {
            Channel c = virtchannel >= adc.Count ? Chan(virtchannel) : null;
            if (c == null || freq <= 0) return Bad;
            c.Comment = comment = string.IsNullOrEmpty(comment) ? "Virtual " + virtchannel : comment;
            c.Unit = Conversion = string.IsNullOrEmpty(Conversion) ? "mV" : Conversion;
            c.Freq = freq;
            c.Max = MaxLevel;
            c.Min = MinLevel;
            c.Refer = refer;
            Raise(s => s.Modify(ChannelTableChanged));
            return 0;
        }

        public int SetDigOutEnable(int Zmodule, int OutMask)
        {
            if (!Module(Zmodule)) return Bad;
            digEnable[Zmodule] = OutMask;
            return 0;
        }

        public int GetDigOutEnable(int Zmodule) => Module(Zmodule) ? digEnable[Zmodule] : Bad;

        /// <summary>The inputs read back the output lines that are enabled.</summary>
        public int GetDigInput(int Zmodule) => Module(Zmodule) ? digOutput[Zmodule] & digEnable[Zmodule] : Bad;

        public int GetDigOutput(int Zmodule) => Module(Zmodule) ? digOutput[Zmodule] : Bad;

        public int SetDigOutput(int Zmodule, int DigOut)
        {
            if (!Module(Zmodule)) return Bad;
            digOutput[Zmodule] = DigOut;
            return 0;
        }

        public float GetAttenuation(int channel) => Chan(channel)?.Attenuation ?? 0;

        public int SetAttenuation(int channel, float attenuator)
        {
            Channel c = Chan(channel);
            if (c == null || attenuator <= 0) return Bad;
            c.Attenuation = attenuator;
            return 0;
        }

        public int MaxQuanChanDac() => dac.Length;

        public int IsFreeChanDac(int channel) => Dac(channel) == null ? Bad : dacTaken[channel] ? 0 : 1;

        public int SetChanDac(int channel)
        {
            if (!dacConnected || IsFreeChanDac(channel) != 1) return Bad;
            dacTaken[channel] = true;
            return 0;
        }

        public int RemChanDac(int channel)
        {
            if (IsFreeChanDac(channel) != 0) return Bad;
            dacTaken[channel] = false;
            return 0;
        }

        public float FrequencyDac(int channelDac) => Dac(channelDac)?.Freq ?? 0;

        public int IdChanDac(int channel, ref int Id) => IdOf(Dac(channel), ref Id);

        public int IdChan(int channel, ref int Id) => IdOf(channel < adc.Count ? Chan(channel) : null, ref Id);

        public int IdChanVirt(int channel, ref int Id) => IdOf(channel >= adc.Count ? Chan(channel) : null, ref Id);

        static int IdOf(Channel c, ref int Id)
        {
            if (c == null) return Bad;
            Id = c.Id;
            return 0;
        }

        public int GetPWMEnable(int Zmodule) => Module(Zmodule) ? pwmEnable[Zmodule] : Bad;

        public int SetFreqPWM(int Zmodule, int Rate, int Period)
        {
            if (!Module(Zmodule)) return Bad;
            pwmRate[Zmodule] = Rate;
            pwmPeriod[Zmodule] = Period;
            return 0;
        }

        public int SetOnDutyPWM(int Zmodule, int channel, int OnDutyPWM, int ShiftPWM)
        {
            if (!Pwm(Zmodule, channel)) return Bad;
            pwmOnDuty[Zmodule, channel] = OnDutyPWM;
            pwmShift[Zmodule, channel] = ShiftPWM;
            return 0;
        }

        public unsafe int RegulatorPWM(int Zmodule, ref float data, int size)
        {
            if (!Module(Zmodule) || size < 0) return Bad;
            regulator[Zmodule] = new float[size];
            fixed (float* p = &data)
            {
                Marshal.Copy((IntPtr)p, regulator[Zmodule], 0, size);
            }
            return 0;
        }

        public int StartPWM(int Zmodule, int channel)
        {
            if (!Pwm(Zmodule, channel)) return Bad;
            pwmEnable[Zmodule] |= 1 << channel;
            return 0;
        }

        public int StopPWM(int Zmodule, int channel)
        {
            if (!Pwm(Zmodule, channel)) return Bad;
            pwmEnable[Zmodule] &= ~(1 << channel);
            return 0;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        /// <summary>Hands out this server's _DSRVEvents connection point through the native wrapper.</summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DSRVEvents).GUID) throw new COMException("No such connection point", CONNECT_E_NOCONNECTION);
            IntPtr inner = Marshal.GetComInterfaceForObject(this, typeof(IConnectionPoint));
            IntPtr wrapper = WrapConnectionPoint(inner);
            Marshal.Release(inner);
            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(wrapper);
            Marshal.Release(wrapper);
        }

        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_DSRVEvents).GUID;

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            if (!(pUnkSink is _DSRVEvents sink)) throw new COMException("The sink is not _DSRVEvents", CONNECT_E_CANNOTCONNECT);
            pdwCookie = ++nextCookie;
            sinks.Add(pdwCookie, sink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!sinks.Remove(dwCookie)) throw new COMException("No such connection", CONNECT_E_NOCONNECTION);
        }

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }
}
