using System;
using System.IO;
using Project2;
using Xunit;

// The forms share one display, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// A data folder of a test's own, laid out as the program's, and the sample logs in data/.
	/// </summary>
	static class testData
	{
		public static string folder()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(path);
			return path;
		}

		public static string log(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
		}

		/// <summary>
		/// The options of a new data folder, naming one sample log.
		/// </summary>
		public static progOpt options(string path, string logName, string proxy, string order)
		{
			progOpt opt = new progOpt(path);
			opt.file = new string[] { log(logName) };
			opt.proxy = proxy;
			opt.order = order;
			return opt;
		}

		public static loader load(progOpt opt, string path)
		{
			logWriterdll.logWriter log = new logWriterdll.logWriter(path);
			return new loader(ref opt, path, ref log);
		}

		public static void filters(string path, string list, string unblocked)
		{
			File.WriteAllText(path + "list.txt", list);
			File.WriteAllText(path + "unblocked.txt", unblocked);
		}

		/// <summary>
		/// A form's control, found by name as the designer named it.
		/// </summary>
		public static T control<T>(System.Windows.Forms.Control form, string name) where T : System.Windows.Forms.Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}
	}
}
