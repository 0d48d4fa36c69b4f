// Stand-in for Xbox controllers, which this machine does not have. SDL2 virtual game controllers
// made in the game's own process, which MonoGame's GamePad sees as pads One to Four in the order
// they are attached. Loaded before Main with DOTNET_STARTUP_HOOKS=/abs/path/VirtualPad.dll:
// VIRTUAL_PADS says how many to attach (1 to 4, default 1), and VIRTUAL_PAD_SCRIPT names a file
// of timed inputs, one a line: seconds after the pads are attached, pad (1 to 4), control, value.
// Controls are XNA's buttons (A B X Y Back Guide Start LeftStick RightStick LeftShoulder
// RightShoulder DPadUp DPadDown DPadLeft DPadRight, value 1 down, 0 up), the sticks (LeftX LeftY
// RightX RightY, -1 to 1, Y up is +1) and the triggers (LeftTrigger RightTrigger, 0 to 1).
// The rumble the game asks of a pad is written to standard error. The tests call VirtualPads
// directly.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

public static class StartupHook
{
    public static void Initialize()
    {
        int count = int.Parse(Environment.GetEnvironmentVariable("VIRTUAL_PADS") ?? "1");
        string script = Environment.GetEnvironmentVariable("VIRTUAL_PAD_SCRIPT");
        new Thread(() =>
        {
            VirtualPads.Attach(count);
            if (script != null) VirtualPads.Play(File.ReadAllLines(script));
        }) { IsBackground = true }.Start();
    }
}

public static class VirtualPads
{
    const string SDL = "libSDL2-2.0.so.0";

    static readonly string[] buttons = { "A", "B", "X", "Y", "Back", "Guide", "Start", "LeftStick", "RightStick",
        "LeftShoulder", "RightShoulder", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" };
    static readonly string[] axes = { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" };

    static readonly IntPtr[] pads = new IntPtr[4];
    static readonly IntPtr name = Marshal.StringToHGlobalAnsi("Virtual Xbox 360 Controller");
    static readonly RumbleCallback rumble = OnRumble;

    static readonly float[,] lastRumble = new float[4, 2];

    /// <summary>
    /// The strongest motor values (left, right, 0 to 1) each pad has been sent.
    /// </summary>
    public static readonly float[,] Rumble = new float[4, 2];

    /// <summary>
    /// Waits until the game has started SDL's joysticks, then attaches count controllers.
    /// </summary>
    public static void Attach(int count)
    {
        while (SDL_WasInit(0x2000) == 0) Thread.Sleep(10);
        for (int pad = 0; pad < count; pad++)
        {
            var desc = new VirtualJoystickDesc
            {
                version = 1, type = 1, naxes = 6, nbuttons = 15, vendor_id = 0x045e, product_id = 0x028e,
                name = name, userdata = (IntPtr)pad, Rumble = Marshal.GetFunctionPointerForDelegate(rumble),
            };
            pads[pad] = SDL_JoystickOpen(SDL_JoystickAttachVirtualEx(ref desc));
            Set(pad + 1, "LeftTrigger", 0);
            Set(pad + 1, "RightTrigger", 0);
        }
    }

    /// <summary>
    /// Sets one control of pad 1 to 4; the game sees it at its next event pump.
    /// </summary>
    public static void Set(int pad, string control, float value)
    {
        IntPtr joystick = pads[pad - 1];
        int button = Array.IndexOf(buttons, control), axis = Array.IndexOf(axes, control);
        if (button >= 0) SDL_JoystickSetVirtualButton(joystick, button, (byte)(value > 0.5f ? 1 : 0));
        else if (axis >= 4) SDL_JoystickSetVirtualAxis(joystick, axis, (short)(-32768 + value * 65535));
        else if (axis == 1 || axis == 3) SDL_JoystickSetVirtualAxis(joystick, axis, (short)(-value * 32767));
        else if (axis >= 0) SDL_JoystickSetVirtualAxis(joystick, axis, (short)(value * 32767));
        else throw new ArgumentException("no such control: " + control);
    }

    /// <summary>
    /// Replays script lines "seconds pad control value", timed from the call.
    /// </summary>
    public static void Play(string[] script)
    {
        DateTime start = DateTime.Now;
        foreach (string line in script)
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0 || f[0].StartsWith("#")) continue;
            TimeSpan wait = start.AddSeconds(double.Parse(f[0], CultureInfo.InvariantCulture)) - DateTime.Now;
            if (wait > TimeSpan.Zero) Thread.Sleep(wait);
            Set(int.Parse(f[1]), f[2], float.Parse(f[3], CultureInfo.InvariantCulture));
        }
    }

    static int OnRumble(IntPtr userdata, ushort low, ushort high)
    {
        int pad = (int)userdata;
        float left = low / 65535f, right = high / 65535f;
        if (lastRumble[pad, 0] != left || lastRumble[pad, 1] != right)
            Console.Error.WriteLine("pad " + (pad + 1) + " rumble " + left.ToString("0.00", CultureInfo.InvariantCulture)
                + " " + right.ToString("0.00", CultureInfo.InvariantCulture));
        lastRumble[pad, 0] = left;
        lastRumble[pad, 1] = right;
        Rumble[pad, 0] = Math.Max(Rumble[pad, 0], left);
        Rumble[pad, 1] = Math.Max(Rumble[pad, 1], right);
        return 0;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate int RumbleCallback(IntPtr userdata, ushort low, ushort high);

    [StructLayout(LayoutKind.Sequential)]
    struct VirtualJoystickDesc
    {
        public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
        public uint button_mask, axis_mask;
        public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
    }

    [DllImport(SDL)] static extern uint SDL_WasInit(uint flags);
    [DllImport(SDL)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
    [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
}
