// One test a job of the window, clicked through Form1 as src/Program.cs shows it, against the
// stand-in sensor in stubs/: its reading is a temporary file, and what reaches it is read from its
// lines on standard error.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ORiN2.interop.CAO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project.Tests
{
	public class Form1Tests : IDisposable
	{
		/// <summary>
		/// Enabled() keeps this order, so expected button lists must follow it.
		/// </summary>
		private static readonly string[] buttons = { "btnConnect", "btnDisconnect", "btnVer", "btnMeasureStart", "btnMeasureStop",
			"btnGrnOn", "btnGrnOff", "btnRedOn", "btnRedOff", "btnHtrOn", "btnHtrOff" };
		/// <summary>
		/// The lines expected from Connect, Disconnect and closing the form, in this order.
		/// </summary>
		private static readonly string[] allOff = { "USBRH2: green LED off", "USBRH2: red LED off", "USBRH2: heater off" };
		private readonly string sensor = Path.GetTempFileName();
		private readonly StringWriter sent = new StringWriter();
		/// <summary>
		/// Kept so that Dispose can put standard error back.
		/// </summary>
		private readonly TextWriter stderr = Console.Error;
		private readonly Form1 form = new Form1();

		public Form1Tests()
		{
			File.WriteAllText(sensor, "23.5 41.2");
			Environment.SetEnvironmentVariable("USBRH2_SENSOR", sensor);
			Console.SetError(sent);
			// Any box that Show opens is closed, and its caption fails the test.
			Assert.Null(Watch(form.Show));
		}

		public void Dispose()
		{
			// Tests that close the form themselves leave it disposed, so Close is not called a
			// second time.
			if (!form.IsDisposed)
			{
				Watch(form.Close);
			}
			Console.SetError(stderr);
			File.Delete(sensor);
		}

		private T Field<T>(string name)
		{
			// GetField gives null for a misspelled name, which ends in a NullReferenceException
			// here.
			return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		private string[] Enabled()
		{
			return buttons.Where(name => Field<Button>(name).Enabled).ToArray();
		}

		private string[] Sent()
		{
			// Splitting on both CR and LF and dropping empty entries handles either newline:
			// "a\r\nb\r\n" gives {"a", "b"}.
			string[] lines = sent.ToString().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			sent.GetStringBuilder().Clear();
			return lines;
		}

		// Runs the action while a timer closes any message box that it opens; returns that box's
		// caption, or null when none opened.
		private static string Watch(Action action)
		{
			string caption = null;
			// A Windows Forms timer ticks on the UI thread, which the loop of a modal box keeps
			// pumping, so it can close that box.
			System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 50 };
			watcher.Tick += (s, e) =>
			{
				// A box is any open form other than Form1; each tick closes at most one, and
				// caption keeps the last one closed.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form1));
				if (box != null)
				{
					caption = box.Text;
					box.Close();
				}
			};
			watcher.Start();
			action();
			watcher.Stop();
			watcher.Dispose();
			return caption;
		}

		private string Click(string button)
		{
			return Watch(Field<Button>(button).PerformClick);
		}

		// Pumps the window's messages until done holds, for two seconds at most; returns the caption
		// of a message box that opened meanwhile, or null.
		private static string Pump(Func<bool> done)
		{
			return Watch(() =>
			{
				// The two-second limit ends a wait whose condition never holds; Pump(() => false)
				// uses it to wait the full two seconds.
				DateTime end = DateTime.Now.AddSeconds(2);
				while (!done() && DateTime.Now < end)
				{
					// DoEvents lets the form's own timer ticks run while the test waits.
					Application.DoEvents();
					Thread.Sleep(10);
				}
			});
		}

		private void Connect()
		{
			Assert.Null(Click("btnConnect"));
			// Drops the connect lines so that the test's Sent() sees only its own commands.
			Sent();
		}

		[Fact]
		public void Start_shows_the_window_with_only_Connect_enabled()
		{
			Assert.Equal("CaoProv.StrawberryLinux.USBRH2", form.Text);
			Assert.Equal(new[] { "btnConnect" }, Enabled());
		}

		[Fact]
		public void Connect_switches_the_outputs_off_and_enables_the_controls()
		{
			Assert.Null(Click("btnConnect"));
			Assert.Equal(allOff, Sent());
			Assert.Equal(new[] { "btnDisconnect", "btnVer", "btnMeasureStart", "btnGrnOn", "btnRedOn", "btnHtrOn" }, Enabled());
		}

		[Fact]
		public void Connect_without_a_sensor_shows_its_error_box()
		{
			Environment.SetEnvironmentVariable("USBRH2_SENSOR", null);
			Assert.Equal("Failed to connect USBRH.", Click("btnConnect"));
			Assert.Equal(new[] { "btnConnect" }, Enabled());
		}

		[Fact]
		public void Disconnect_switches_the_outputs_off_removes_the_controller_and_resets_the_buttons()
		{
			Connect();
			// The green LED is lit first, so Disconnect must switch off an output that is on.
			Click("btnGrnOn");
			Sent();
			Assert.Null(Click("btnDisconnect"));
			Assert.Equal(allOff, Sent());
			Assert.Equal(new[] { "btnConnect" }, Enabled());
			// Reconnecting under the same name succeeds only if Disconnect removed the controller.
			Assert.Null(Click("btnConnect"));

			// Unplugged: the box shows, and the controller is removed all the same.
			File.Delete(sensor);
			Assert.Equal("Failed to disconnect USBRH.", Click("btnDisconnect"));
			File.WriteAllText(sensor, "23.5 41.2");
			Field<CaoWorkspace>("caoWs").AddController("USBRH", "CaoProv.StrawberryLinux.USBRH2", "", "");
		}

		[Fact]
		public void Version_shows_its_box()
		{
			Connect();
			Assert.Equal("Version Information", Click("btnVer"));
		}

		[Theory]
		[InlineData("btnGrnOn", "btnGrnOff", "green LED")]
		[InlineData("btnRedOn", "btnRedOff", "red LED")]
		[InlineData("btnHtrOn", "btnHtrOff", "heater")]
		public void On_and_Off_reach_the_sensor_and_swap_their_buttons(string on, string off, string output)
		{
			Connect();
			Assert.Null(Click(on));
			Assert.Equal(new[] { "USBRH2: " + output + " on" }, Sent());
			// Compared as a pair so that a failure shows both states at once.
			Assert.Equal(new[] { false, true }, new[] { Field<Button>(on).Enabled, Field<Button>(off).Enabled });
			Assert.Null(Click(off));
			Assert.Equal(new[] { "USBRH2: " + output + " off" }, Sent());
			Assert.Equal(new[] { true, false }, new[] { Field<Button>(on).Enabled, Field<Button>(off).Enabled });
		}

		[Fact]
		public void Measure_shows_each_reading_until_Stop()
		{
			Func<string[]> shown = () => new[] { Field<TextBox>("tBoxTemp").Text, Field<TextBox>("tBoxHumid").Text };
			Connect();
			Assert.Null(Click("btnMeasureStart"));
			// Built with the current culture's ToString; 88.0 gives "88".
			string[] first = { 23.5.ToString(), 41.2.ToString() };
			Assert.Null(Pump(() => shown().SequenceEqual(first)));
			Assert.Equal(first, shown());

			File.WriteAllText(sensor, "-4.25\n88");
			string[] second = { (-4.25).ToString(), 88.0.ToString() };
			Assert.Null(Pump(() => shown().SequenceEqual(second)));
			Assert.Equal(second, shown());

			Assert.Null(Click("btnMeasureStop"));
			// A new reading and a full two-second pump must leave the stopped display as it was.
			File.WriteAllText(sensor, "30 50");
			Assert.Null(Pump(() => false));
			Assert.Equal(second, shown());
		}

		[Fact]
		public void Measure_stops_with_its_error_box_on_a_bad_reading()
		{
			System.Windows.Forms.Timer timer = Field<System.Windows.Forms.Timer>("timerMeasure");
			Connect();
			File.WriteAllText(sensor, "23.5");
			Assert.Null(Click("btnMeasureStart"));
			// Waits until the measuring timer is disabled, while the error box is closed and its
			// caption returned.
			Assert.Equal("Failed to get Temperature & Humid.", Pump(() => !timer.Enabled));
			Assert.False(timer.Enabled);
		}

		[Fact]
		public void Closing_while_connected_switches_the_outputs_off_and_removes_the_controller()
		{
			Connect();
			CaoWorkspace workspace = Field<CaoWorkspace>("caoWs");
			Assert.Null(Watch(form.Close));
			Assert.Equal(allOff, Sent());
			Assert.True(form.IsDisposed);
			// Succeeds only if closing the form removed the controller.
			workspace.AddController("USBRH", "CaoProv.StrawberryLinux.USBRH2", "", "");
		}
	}
}
