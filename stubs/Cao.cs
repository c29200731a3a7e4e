// Stand-in for the ORiN2 CAO engine and its USBRH2 provider (CaoProv.StrawberryLinux.USBRH2).
// The real engine is COM and the sensor a USB device, neither of which can be had here: the
// sensor is plugged in while USBRH2_SENSOR names a file, whose text is the reading, and what the
// program sends to the sensor is written to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ORiN2.interop.CAO
{
	public class CaoEngine
	{
		private readonly CaoWorkspaces workspaces = new CaoWorkspaces();

		public CaoWorkspaces Workspaces
		{
			get { return workspaces; }
		}
	}

	public class CaoEngineClass : CaoEngine
	{
	}

	public class CaoWorkspaces
	{
		private readonly CaoWorkspace workspace = new CaoWorkspace();

		public CaoWorkspace Item(int index)
		{
			if (index != 0)
			{
				throw new ArgumentOutOfRangeException("index", "There is one workspace, at index 0.");
			}
			return workspace;
		}
	}

	public class CaoWorkspace
	{
		private const string Provider = "CaoProv.StrawberryLinux.USBRH2";
		private readonly CaoControllers controllers = new CaoControllers();

		public CaoControllers Controllers
		{
			get { return controllers; }
		}

		public CaoController AddController(string name, string provider, string machine, string option)
		{
			if (provider != Provider)
			{
				throw new ArgumentException("Unknown provider: " + provider);
			}
			if (controllers.byName.ContainsKey(name))
			{
				throw new InvalidOperationException("The workspace already holds the controller " + name + ".");
			}
			Sensor();
			CaoController ctrl = new CaoController(name);
			controllers.byName.Add(name, ctrl);
			return ctrl;
		}

		// The sensor's file while it is plugged in; a command to an unplugged sensor throws.
		internal static string Sensor()
		{
			string sensor = Environment.GetEnvironmentVariable("USBRH2_SENSOR");
			if (String.IsNullOrEmpty(sensor) || !File.Exists(sensor))
			{
				throw new IOException("USBRH2 sensor not found.");
			}
			return sensor;
		}
	}

	public class CaoControllers
	{
		internal readonly Dictionary<string, CaoController> byName = new Dictionary<string, CaoController>();

		public void Remove(string name)
		{
			if (!byName.Remove(name))
			{
				throw new ArgumentException("No controller named " + name + ".");
			}
		}
	}

	public class CaoController
	{
		private static readonly string[] leds = { "green LED", "red LED" };
		private static readonly string[] states = { "off", "on" };
		private readonly string name;

		internal CaoController(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public object Execute(string command, object param)
		{
			string sensor = CaoWorkspace.Sensor();
			switch (command)
			{
				case "ControlIO":
					int[] io = param as int[];
					if (io == null || io.Length != 2 || io[0] < 0 || io[0] > 1)
					{
						throw new ArgumentException("ControlIO takes {led, state} with led 0 or 1.");
					}
					Console.Error.WriteLine("USBRH2: " + leds[io[0]] + " " + State(io[1]));
					return null;
				case "SetHeater":
					if (!(param is int))
					{
						throw new ArgumentException("SetHeater takes 1 or 0.");
					}
					Console.Error.WriteLine("USBRH2: heater " + State((int)param));
					return null;
				case "GetVers":
					return "1.00 (stand-in)";
				case "GetTempHumidTrue":
					string[] reading = File.ReadAllText(sensor)
						.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (reading.Length != 2)
					{
						throw new FormatException("The sensor's reading is not a temperature and a humidity.");
					}
					return new double[] {
						Double.Parse(reading[0], CultureInfo.InvariantCulture),
						Double.Parse(reading[1], CultureInfo.InvariantCulture) };
				default:
					throw new NotSupportedException("Unknown command: " + command);
			}
		}

		private static string State(int state)
		{
			if (state < 0 || state > 1)
			{
				throw new ArgumentException("A state is 1 (on) or 0 (off).");
			}
			return states[state];
		}
	}
}
