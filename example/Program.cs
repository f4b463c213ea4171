// Beispiel: übernimmt den Teil des Hosts und startet das E-Mail-Plug-in im Stand-in des Frameworks
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using de.oblavio_ha.config_framework;
using plugin_email;

namespace example
{
	public class CProgram
	{
		/// <summary>
		/// The project objects are registered before Init and loading, so link IDs in loaded
		/// project data can be matched to objects and given their captions.
		/// </summary>
		public static void Main(string[] _args)
		{
			// Kommunikationsobjekte des Projekts
			CQConfig.FW.Objects.Add(new CHsBase(1001, "Mail Büro"));
			CQConfig.FW.Objects.Add(new CHsBase(1002, "Mail Privat"));
			CQConfig.FW.Objects.Add(new CHsBase(1003, "Mail Alarm"));

			CConfigEmail _plugin = new CConfigEmail();
			_plugin.Init("de", null, new CPluginImageManager());
			// Without an argument the plug-in keeps its initial settings. With one, that file's
			// bytes are loaded as saved project data.
			if (_args.Length > 0)
			{
				_plugin.LoadFromArray(File.ReadAllBytes(_args[0]));
			}

			Console.WriteLine("Knoten:");
			CGridFields _fields = new CGridFields();
			_plugin.OnSelectNode(_fields);
			PrintFields(_fields);

			CPluginListItems _childs = _plugin.GetChilds();
			// GetChilds gives null while the plug-in is in user-defined mode, so there may be no
			// account list to walk.
			if (_childs != null)
			{
				foreach (CPluginListItem _child in _childs.Items)
				{
					Console.WriteLine("Konto " + _child.Index + ": " + _child.Tag);
					_fields = new CGridFields();
					_plugin.OnSelectChild(_child, _fields);
					PrintFields(_fields);
				}
			}

			Console.WriteLine("Verknüpfungen:");
			List<CPluginLink> _links = new List<CPluginLink>();
			_plugin.GetLinks(ref _links);
			foreach (CPluginLink _link in _links)
			{
				Console.WriteLine("  " + _link.ID + " " + _link.Text);
			}

			// The help topic is a file name resolved against the plug-in assembly's folder. A
			// missing file is only reported.
			string _help = Path.Combine(Path.GetDirectoryName(typeof(CConfigEmail).Assembly.Location), _plugin.GetHelpTopic());
			Console.WriteLine("Hilfe: " + _help + (File.Exists(_help) ? " (vorhanden)" : " (fehlt)"));

			byte[] _data;
			_plugin.SaveToArray(out _data);
			Console.WriteLine("Projektdaten:");
			Console.WriteLine(Encoding.UTF8.GetString(_data));
		}

		private static void PrintFields(CGridFields _fields)
		{
			foreach (CGridField _field in _fields.Fields)
			{
				object _value = _field.Value;
				// Link fields hold CPluginLink objects, whose ToString gives only the type name,
				// so ID and text are printed instead.
				CPluginLink _link = _value as CPluginLink;
				if (_link != null)
				{
					_value = _link.ID + " " + _link.Text;
				}
				Console.WriteLine("  " + _field.Caption + " = " + _value + (_field.Visible ? "" : " (verborgen)"));
			}
		}
	}
}
