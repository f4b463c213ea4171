/*
 * Drives the e-mail plug-in through the calls a host would make and checks the results. xUnit
 * builds a new instance for each test, so the constructor resets the shared framework object list
 * to IDs 1001 and 1002 and creates a fresh plug-in. Grid fields from OnSelectNode and
 * OnSelectChild are live bindings: setting Value writes through reflection into the plug-in or
 * account. The tests then check side effects such as visibility, default ports and link updates.
 * Project data is checked by saving it to XML and loading it into a second plug-in.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using de.oblavio_ha.config_framework;
using plugin_email;
using Xunit;

namespace tests
{
	// eine Klasse, da CQConfig.FW geteilt ist
	public class CConfigEmailTests
	{
		private CConfigEmail _plugin;

		public CConfigEmailTests()
		{
			// The framework object list is static and outlives each test, so objects added by
			// earlier tests are removed before it is refilled.
			CQConfig.FW.Objects.Clear();
			CQConfig.FW.Objects.Add(new CHsBase(1001, "Mail Büro"));
			CQConfig.FW.Objects.Add(new CHsBase(1002, "Mail Privat"));
			_plugin = NewPlugin();
		}

		private static CConfigEmail NewPlugin()
		{
			CConfigEmail _new = new CConfigEmail();
			_new.Init("de", null, new CPluginImageManager());
			return _new;
		}

		private List<CGridField> NodeFields()
		{
			CGridFields _fields = new CGridFields();
			_plugin.OnSelectNode(_fields);
			return _fields.Fields;
		}

		private List<CGridField> ChildFields(CPluginListItem _child)
		{
			CGridFields _fields = new CGridFields();
			_plugin.OnSelectChild(_child, _fields);
			return _fields.Fields;
		}

		private static List<CEmailAccount> Accounts(CConfigEmail _on)
		{
			// Each list item's Tag is the account itself, so comparing these lists checks both
			// membership and order.
			return _on.GetChilds().Items.Select(_item => (CEmailAccount)_item.Tag).ToList();
		}

		[Fact]
		public void NodeSettings()
		{
			List<CGridField> _fields = NodeFields();
			// The captions are untranslated keys, because the stub's Translate returns each key as
			// it is.
			Assert.Equal(new[] { "#interval", "#userdefine", "#KO1", "#KO2", "#KO3", "#KO4", "#KO5" }, _fields.Select(_f => _f.Caption));
			Assert.Equal(5, ((CGridFieldList)_fields[0]).Items.Length);
			Assert.True(_fields[0].Visible && _fields[1].Visible);
			Assert.All(_fields.Skip(2), _f => Assert.False(_f.Visible));
		}

		[Fact]
		public void UserDefinedMode()
		{
			CPluginListItem _child = _plugin.CreateChild();
			List<CGridField> _accountFields = ChildFields(_child);
			List<CGridField> _fields = NodeFields();
			_fields[1].Value = "True";
			Assert.All(_fields.Skip(2), _f => Assert.True(_f.Visible));
			// These fields were fetched before the switch, so the plug-in must also update field
			// objects it handed out earlier.
			Assert.All(_accountFields, _f => Assert.False(_f.Visible));
			Assert.Null(_plugin.GetChilds());
			byte[] _data;
			_plugin.SaveToArray(out _data);
			Assert.Empty(XDocument.Load(new MemoryStream(_data)).Root.Elements());
		}

		[Fact]
		public void AccountList()
		{
			CPluginListItem _a = _plugin.CreateChild();
			CPluginListItem _b = _plugin.CreateChild();
			CPluginListItem _c = _plugin.CreateChild();
			CEmailAccount _first = (CEmailAccount)_a.Tag;
			Assert.Equal("< new_account >", _first.AccountName);
			Assert.Equal("POP3", _first.ProtocolType.ToString());
			Assert.Equal(110, _first.Port);
			List<CEmailAccount> _order = new[] { _a, _b, _c }.Select(_i => (CEmailAccount)_i.Tag).ToList();
			Assert.Equal(_order, Accounts(_plugin));

			// Moving the first item up or the last item down changes nothing, and items whose Tag
			// is not an account are ignored.
			_plugin.MoveChildUp(_a);
			_plugin.MoveChildDown(_c);
			_plugin.MoveChildUp(new CPluginListItem(0, "kein Konto"));
			_plugin.MoveChildDown(new CPluginListItem(0, "kein Konto"));
			Assert.Equal(_order, Accounts(_plugin));
			// Trace: [a,b,c], then b up gives [b,a,c], then a down gives [b,c,a].
			_plugin.MoveChildUp(_b);
			_plugin.MoveChildDown(_a);
			Assert.Equal(new[] { _order[1], _order[2], _order[0] }, Accounts(_plugin));

			Assert.True(_plugin.DeleteChild(_b));
			// A null item is refused, and the list stays [c,a].
			Assert.False(_plugin.DeleteChild(null));
			Assert.Equal(new[] { _order[2], _order[0] }, Accounts(_plugin));
		}

		[Fact]
		public void AccountEditing()
		{
			CPluginListItem _child = _plugin.CreateChild();
			CEmailAccount _account = (CEmailAccount)_child.Tag;
			List<CGridField> _fields = ChildFields(_child);
			Assert.Equal(new[] { "AccountName", "KO", "ProtocolType", "Server", "Port", "SSL", "Login" }, _fields.Select(_f => _f.Property));
			Assert.All(_fields, _f => Assert.Same(_account, _f.Target));
			CGridFieldList _protocol = (CGridFieldList)_fields[2];
			Assert.Equal(new[] { "POP3", "IMAP" }, _protocol.Items.Select(_i => _i.ToString()));

			// Port trace: POP3 without SSL is 110, with SSL 995; IMAP with SSL is 993, without it
			// 143; back to POP3 gives 110. A port entered by hand (1110) is kept as entered.
			_fields[5].Value = "True";
			Assert.Equal(995, _account.Port);
			_protocol.Value = _protocol.Items[1];
			Assert.Equal(993, _account.Port);
			_fields[5].Value = "False";
			Assert.Equal(143, _account.Port);
			_protocol.Value = _protocol.Items[0];
			Assert.Equal(110, _account.Port);
			_fields[4].Value = "1110";
			Assert.Equal(1110, _account.Port);
		}

		[Fact]
		public void Links()
		{
			CPluginListItem _child = _plugin.CreateChild();
			ChildFields(_child)[1].Value = new CPluginLinkCObject { ID = 1001, Text = "Mail Büro" };
			List<CGridField> _node = NodeFields();
			_node[2].Value = new CPluginLinkCObject { ID = 1001, Text = "Mail Büro" };
			_node[6].Value = new CPluginLinkCObject { ID = 1002, Text = "Mail Privat" };
			List<CPluginLink> _links = new List<CPluginLink>();
			_plugin.GetLinks(ref _links);
			// CPluginLink does not override Equals, so this checks that the very link objects are
			// returned, not copies: KO1 to KO5 first, then each account's KO.
			Assert.Equal(new CPluginLink[] { _plugin.KO1, _plugin.KO2, _plugin.KO3, _plugin.KO4, _plugin.KO5, ((CEmailAccount)_child.Tag).KO }, _links);

			// _links holds the plug-in's own objects, so the asserts see its updates. A change
			// keeps the IDs; deleting object 1001 resets every link to it to ID 0 with text "?".
			_plugin.OnItemChanged(CQConfig.FW.GetObject(1001), ItemChangedTypes.Changed);
			Assert.Equal(new[] { 1001, 0, 0, 0, 1002, 1001 }, _links.Select(_l => _l.ID));
			_plugin.OnItemChanged(CQConfig.FW.GetObject(1001), ItemChangedTypes.Deleted);
			Assert.Equal(new[] { 0, 0, 0, 0, 1002, 0 }, _links.Select(_l => _l.ID));
			Assert.Equal(new[] { "?", "?", "?", "?", "Mail Privat", "?" }, _links.Select(_l => _l.Text));
		}

		[Fact]
		public void ProjectData()
		{
			List<CGridField> _node = NodeFields();
			_node[0].Value = ((CGridFieldList)_node[0]).Items[3];
			_plugin.KO1.ID = 1002;
			// 4711 is not a registered object, so after loading it comes back as ID 0 with text
			// "?". KO1 gets its text "Mail Privat" only from the lookup during loading.
			_plugin.KO2.ID = 4711;
			CEmailAccount _a = (CEmailAccount)_plugin.CreateChild().Tag;
			CEmailAccount _b = (CEmailAccount)_plugin.CreateChild().Tag;
			_a.AccountName = "Büro";
			_a.KO.ID = 1001;
			_a.Server = "pop.example.com";
			_a.Port = 50000;
			_a.Login = "buero";
			_b.AccountName = "Privat";
			_b.KO.ID = 4711;
			// Setting IMAP and SSL directly on the account gives port 993, the same default as
			// editing through the grid.
			_b.ProtocolType = new CComboProtocolType("IMAP");
			_b.SSL = true;
			byte[] _data;
			_plugin.SaveToArray(out _data);

			// Konten stehen nebeneinander unter project
			XElement _root = XDocument.Load(new MemoryStream(_data)).Root;
			Assert.Equal(2, _root.Elements("account").Count());
			CConfigEmail _loaded = NewPlugin();
			_loaded.LoadFromArray(_data);
			Assert.Equal("30", _loaded.Interval.GetInterval());
			Assert.False(_loaded.UserDefine);
			Assert.Equal(new[] { 1002, 0, 0 }, new[] { _loaded.KO1.ID, _loaded.KO2.ID, _loaded.KO3.ID });
			Assert.Equal(new[] { "Mail Privat", "?", "?" }, new[] { _loaded.KO1.Text, _loaded.KO2.Text, _loaded.KO3.Text });
			Func<CEmailAccount, string> _text = _x => string.Join("|", _x.AccountName, _x.KO.ID, _x.KO.Text, _x.ProtocolType, _x.Server, _x.Port, _x.SSL, _x.Login);
			// Server and login left unset on the second account come back as empty strings.
			Assert.Equal(new[] { "Büro|1001|Mail Büro|POP3|pop.example.com|50000|False|buero", "Privat|0|?|IMAP||993|True|" }, Accounts(_loaded).Select(_text));
		}

		[Fact]
		public void HelpTopicBesideAssembly()
		{
			string _dir = Path.GetDirectoryName(typeof(CConfigEmail).Assembly.Location);
			// The help topic must be deployed as a file beside the plug-in assembly.
			Assert.True(File.Exists(Path.Combine(_dir, _plugin.GetHelpTopic())));
		}

		[Fact]
		public void ProjectDataWithoutIntervalLogsError()
		{
			TextWriter _error = Console.Error;
			StringWriter _log = new StringWriter();
			// The stub's LogError writes to Console.Error, so the error stream is captured here
			// and restored in finally for later tests. An exception would fail the test, so this
			// load must log the error and not throw.
			Console.SetError(_log);
			try
			{
				_plugin.LoadFromArray(System.Text.Encoding.UTF8.GetBytes("<project userdefine=\"False\" />"));
			}
			finally
			{
				Console.SetError(_error);
			}
			Assert.Contains("Email-Projektdaten ungültig", _log.ToString());
		}
	}
}
