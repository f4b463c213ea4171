/*
 * Holds the e-mail plugin's settings: a polling interval, a user-defined mode with five standalone
 * link objects, and otherwise an ordered list of mail accounts. Each account has a protocol,
 * server, port, SSL flag, login and its own link object. CConfigEmail implements the plugin
 * interface: Init builds the combo lists and grid fields, OnSelectNode and OnSelectChild hand the
 * host grid fields bound by property name, and the child methods add, delete, list and reorder
 * accounts. SaveToArray and LoadFromArray turn the settings into and out of an XML project element
 * with account child elements. Init must run before UserDefine is set or data is loaded, since
 * switching the mode touches link fields that Init creates.
 */
using System;
using System.Xml;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using de.oblavio_ha.config_framework;

namespace plugin_email
{
	/// <summary>
	/// Combo entry for the polling interval: ToString gives the text shown in the list, and
	/// GetInterval gives the minutes as a string for saving.
	/// </summary>
	public class CComboInterval
	{
		private string _interval = "5 min";
		private int _minutes = 5;

		/// <summary>
		/// Sets only the shown text; the minutes stay at the default 5.
		/// </summary>
		public CComboInterval(string _val)
		{
			_interval = _val;
		}

		/// <summary>
		/// Maps minutes to a label, e.g. 60 gives "1 h" and 0 gives the translated off text; other
		/// values keep the default label.
		/// </summary>
		public CComboInterval(int _val)
		{
			_minutes = _val;
			switch (_val)
			{
				case 0: _interval = CQConfig.FW.Translate("#interval_off"); break;
				case 5: _interval = "5 min"; break;
				case 15: _interval = "15 min"; break;
				case 30: _interval = "30 min"; break;
				case 60: _interval = "1 h"; break;
			}
		}

		public override string ToString()
		{
			return _interval;
		}

		public string GetInterval()
		{
			return _minutes.ToString();
		}
	}

	/// <summary>
	/// Protocol choice for the combo list; only the name is kept, and the account's port logic
	/// compares it.
	/// </summary>
	public class CComboProtocolType
	{
		private string _protocolName = "POP3";

		public CComboProtocolType(string _name)
		{
			_protocolName = _name;
		}

		public override string ToString()
		{
			return _protocolName;
		}
	}

	/// <summary>
	/// One mail account shown as a child node; setting ProtocolType or SSL rewrites Port to the
	/// standard port for that combination.
	/// </summary>
	public class CEmailAccount
	{
		private string _AccountName = "";
		private CPluginLinkCObject _KO = new CPluginLinkCObject();
		private CComboProtocolType _ProtocolType = new CComboProtocolType("POP3");
		private string _Server = "";
		private int _Port = 110;
		private bool _SSL = false;
		public string _Login = "";

		public CEmailAccount()
		{
			// ID 0 with text "?" marks the link as unassigned; the same pair is used when a linked
			// object is deleted or not found on load.
			_KO.ID = 0;
			_KO.Text = "?";
			_KO.ItemType = (LinkTypes)911001;
		}

		public string AccountName
		{
			get { return _AccountName; }
			set { _AccountName = value; }
		}

		public CPluginLinkCObject KO
		{
			get { return _KO; }
			set { _KO = value; }
		}

		public CComboProtocolType ProtocolType
		{
			get { return _ProtocolType; }
			set { SetProtocolType(value); }
		}

		public string Server
		{
			get { return _Server; }
			set { _Server = value; }
		}

		public int Port
		{
			get { return _Port; }
			set { _Port = value; }
		}

		public bool SSL
		{
			get { return _SSL; }
			set { SetSSL(value); }
		}

		public string Login
		{
			get { return _Login; }
			set { _Login = value; }
		}

		/// <summary>
		/// Picks the port from the new SSL flag and the current protocol: POP3 gives 995 with SSL
		/// and 110 without, and any other protocol name gives 993 or 143. A port entered earlier is
		/// overwritten.
		/// </summary>
		private void SetSSL(bool value)
		{
			_SSL = value;
			if (_SSL)
			{
				if (ProtocolType.ToString() == "POP3")
				{
					_Port = 995;
				}
				else
				{
					_Port = 993;
				}
			}
			else
			{
				if (ProtocolType.ToString() == "POP3")
				{
					_Port = 110;
				}
				else
				{
					_Port = 143;
				}
			}
		}

		/// <summary>
		/// Uses the same table as SetSSL, keyed by the new protocol and the current SSL flag, so
		/// whichever of the two setters runs last leaves a matching port.
		/// </summary>
		private void SetProtocolType(CComboProtocolType value)
		{
			_ProtocolType = value;
			if (_ProtocolType.ToString() == "POP3")
			{
				if (_SSL)
				{
					_Port = 995;
				}
				else
				{
					_Port = 110;
				}
			}
			else
			{
				if (_SSL)
				{
					_Port = 993;
				}
				else
				{
					_Port = 143;
				}
			}
		}

		#region Overrides

		/// <summary>
		/// The account name is the text shown for this child in the host's list.
		/// </summary>
		public override string ToString()
		{
			return _AccountName;
		}

		#endregion
	}

	public class CConfigEmail : IPlugin
	{
		private CPluginImageManager _ImageManager = null;
		private CComboInterval _Interval = new CComboInterval(0);
		private bool _UserDefine = false;
		private CPluginLinkCObject _KO1 = new CPluginLinkCObject();
		private CPluginLinkCObject _KO2 = new CPluginLinkCObject();
		private CPluginLinkCObject _KO3 = new CPluginLinkCObject();
		private CPluginLinkCObject _KO4 = new CPluginLinkCObject();
		private CPluginLinkCObject _KO5 = new CPluginLinkCObject();
		private List<CComboInterval> _IntervalList = new List<CComboInterval>();
		/// <summary>
		/// These grid fields are created in Init; the account fields further down are built anew in
		/// OnSelectChild and stay null until an account is selected.
		/// </summary>
		private CGridFieldList myInterval = null;
		private CGridFieldCheckbox myUserDefine = null;
		private CGridFieldCobject myKO1 = null;
		private CGridFieldCobject myKO2 = null;
		private CGridFieldCobject myKO3 = null;
		private CGridFieldCobject myKO4 = null;
		private CGridFieldCobject myKO5 = null;
		private List<CComboProtocolType> _ProtocolTypeList = new List<CComboProtocolType>();
		private List<CEmailAccount> _AccountList = new List<CEmailAccount>();
		private CGridFieldStandard myAccountName = null;
		private CGridFieldCobject myKO = null;
		private CGridFieldList myProtocolType = null;
		private CGridFieldStandard myServer = null;
		private CGridFieldStandard myPort = null;
		private CGridFieldCheckbox mySSL = null;
		private CGridFieldStandard myLogin = null;

		public CComboInterval Interval
		{
			get { return _Interval; }
			set { _Interval = value; }
		}

		public bool UserDefine
		{
			get { return _UserDefine; }
			set { SetUserDefine(value); }
		}

		public CPluginLinkCObject KO1
		{
			get { return _KO1; }
			set { _KO1 = value; }
		}

		public CPluginLinkCObject KO2
		{
			get { return _KO2; }
			set { _KO2 = value; }
		}

		public CPluginLinkCObject KO3
		{
			get { return _KO3; }
			set { _KO3 = value; }
		}

		public CPluginLinkCObject KO4
		{
			get { return _KO4; }
			set { _KO4 = value; }
		}

		public CPluginLinkCObject KO5
		{
			get { return _KO5; }
			set { _KO5 = value; }
		}

		/// <summary>
		/// In user-defined mode this shows the five link fields and hides the account fields, and
		/// otherwise the reverse. Account fields are null-checked because they exist only after an
		/// account was selected; the link fields are not checked, so Init must have run.
		/// </summary>
		private void SetUserDefine(bool value)
		{
			_UserDefine = value;
			if (myAccountName != null) myAccountName.Visible = !value;
			if (myKO != null) myKO.Visible = !value;
			if (myProtocolType != null) myProtocolType.Visible = !value;
			if (myServer != null) myServer.Visible = !value;
			if (myPort != null) myPort.Visible = !value;
			if (mySSL != null) mySSL.Visible = !value;
			if (myLogin != null) myLogin.Visible = !value;
			myKO1.Visible = value;
			myKO2.Visible = value;
			myKO3.Visible = value;
			myKO4.Visible = value;
			myKO5.Visible = value;
		}

		#region IPlugin Member

		/// <summary>
		/// Fills the combo lists, creates the plugin-level grid fields bound to this object by
		/// property name, and resets the five links.
		/// </summary>
		public void Init(string _defaultLang, System.Xml.XmlReader _configXml, CPluginImageManager _images)
		{
			_ImageManager = _images;

			// Listen für ComboBoxen
			_ProtocolTypeList.Add(new CComboProtocolType("POP3"));
			_ProtocolTypeList.Add(new CComboProtocolType("IMAP"));

			_IntervalList.Add(new CComboInterval(0));
			_IntervalList.Add(new CComboInterval(5));
			_IntervalList.Add(new CComboInterval(15));
			_IntervalList.Add(new CComboInterval(30));
			_IntervalList.Add(new CComboInterval(60));

			// Felder anlegen
			myInterval = new CGridFieldList(100, CQConfig.FW.Translate("#interval"), CQConfig.FW.Translate("#info_interval"), _IntervalList.ToArray(), this, "Interval");
			myUserDefine = new CGridFieldCheckbox(101, CQConfig.FW.Translate("#userdefine"), CQConfig.FW.Translate("#info_userderfine"), this, "UserDefine");
			// All five link fields and the account link field share the ID 102.
			myKO1 = new CGridFieldCobject(102, CQConfig.FW.Translate("#KO1"), CQConfig.FW.Translate("#info_KO"), this, "KO1");
			myKO2 = new CGridFieldCobject(102, CQConfig.FW.Translate("#KO2"), CQConfig.FW.Translate("#info_KO"), this, "KO2");
			myKO3 = new CGridFieldCobject(102, CQConfig.FW.Translate("#KO3"), CQConfig.FW.Translate("#info_KO"), this, "KO3");
			myKO4 = new CGridFieldCobject(102, CQConfig.FW.Translate("#KO4"), CQConfig.FW.Translate("#info_KO"), this, "KO4");
			myKO5 = new CGridFieldCobject(102, CQConfig.FW.Translate("#KO5"), CQConfig.FW.Translate("#info_KO"), this, "KO5");

			// Makes the link fields' visibility match the current mode; they start hidden while
			// UserDefine is false.
			myKO1.Visible = UserDefine;
			myKO2.Visible = UserDefine;
			myKO3.Visible = UserDefine;
			myKO4.Visible = UserDefine;
			myKO5.Visible = UserDefine;

			// Same unassigned marker as in the CEmailAccount constructor.
			KO1.ID = 0;
			KO1.Text = "?";
			KO1.ItemType = (LinkTypes)911001;

			KO2.ID = 0;
			KO2.Text = "?";
			KO2.ItemType = (LinkTypes)911001;

			KO3.ID = 0;
			KO3.Text = "?";
			KO3.ItemType = (LinkTypes)911001;

			KO4.ID = 0;
			KO4.Text = "?";
			KO4.ItemType = (LinkTypes)911001;

			KO5.ID = 0;
			KO5.Text = "?";
			KO5.ItemType = (LinkTypes)911001;
		}

		/// <summary>
		/// Grid for the plugin node itself; the link fields are added even while hidden, so a later
		/// mode switch only toggles visibility.
		/// </summary>
		public void OnSelectNode(CGridFields _fields)
		{
			_fields.Fields.Add(myInterval);
			_fields.Fields.Add(myUserDefine);
			_fields.Fields.Add(myKO1);
			_fields.Fields.Add(myKO2);
			_fields.Fields.Add(myKO3);
			_fields.Fields.Add(myKO4);
			_fields.Fields.Add(myKO5);
		}

		/// <summary>
		/// Only deletions matter: any account link or global link pointing at the deleted object's
		/// ID is reset to ID 0 and "?", and its item type is kept.
		/// </summary>
		public void OnItemChanged(CHsBase _item, ItemChangedTypes _type)
		{
			// wenn Objekt gelöscht wurde, dann Verknüpfungen löschen
			if (_item != null && _type == ItemChangedTypes.Deleted)
			{
				foreach (CEmailAccount _account in _AccountList)
				{
					if (_account.KO.ID == _item.ID)
					{
						_account.KO.ID = 0;
						_account.KO.Text = "?";
					}
				}
				if (KO1.ID == _item.ID)
				{
					KO1.ID = 0;
					KO1.Text = "?";
				}
				if (KO2.ID == _item.ID)
				{
					KO2.ID = 0;
					KO2.Text = "?";
				}
				if (KO3.ID == _item.ID)
				{
					KO3.ID = 0;
					KO3.Text = "?";
				}
				if (KO4.ID == _item.ID)
				{
					KO4.ID = 0;
					KO4.Text = "?";
				}
				if (KO5.ID == _item.ID)
				{
					KO5.ID = 0;
					KO5.Text = "?";
				}
			}
		}

		/// <summary>
		/// In account mode, returns one unsorted list item per account, with the list index as its
		/// ID, so the host shows accounts in the order MoveChildUp and MoveChildDown maintain. In
		/// user-defined mode, no children are listed and the result is null.
		/// </summary>
		public CPluginListItems GetChilds()
		{
			if (!_UserDefine)
			{
				CPluginListItems _list = new CPluginListItems();
				_list.Sort = false;
				for (int i = 0; i < _AccountList.Count; ++i)
				{
					_list.Items.Add(new CPluginListItem(i, _AccountList[i]));
				}
				return _list;
			}
			return null;
		}

		/// <summary>
		/// Each time an account is selected, builds fresh grid fields bound to that account and
		/// keeps them in the fields, so a later UserDefine switch can hide them. Does nothing in
		/// user-defined mode or when the tag is not an account.
		/// </summary>
		public void OnSelectChild(CPluginListItem _child, CGridFields _fields)
		{
			if (!UserDefine)
			{
				CEmailAccount _account = _child.Tag as CEmailAccount;
				if (_account != null)
				{
					myAccountName = new CGridFieldStandard(107, CQConfig.FW.Translate("#description"), CQConfig.FW.Translate("#info_description"), _account, "AccountName");
					_fields.Fields.Add(myAccountName);

					myKO = new CGridFieldCobject(102, CQConfig.FW.Translate("#co_object"), CQConfig.FW.Translate("#info_co_object"), _account, "KO");
					_fields.Fields.Add(myKO);

					myProtocolType = new CGridFieldList(109, CQConfig.FW.Translate("#protocol_type"), CQConfig.FW.Translate("#info_protocol_type"), _ProtocolTypeList.ToArray(), _account, "ProtocolType");
					_fields.Fields.Add(myProtocolType);

					myServer = new CGridFieldStandard(110, CQConfig.FW.Translate("#server"), CQConfig.FW.Translate("#info_server"), _account, "Server");
					_fields.Fields.Add(myServer);

					myPort = new CGridFieldStandard(111, CQConfig.FW.Translate("#port"), CQConfig.FW.Translate("#info_port"), _account, "Port");
					_fields.Fields.Add(myPort);

					mySSL = new CGridFieldCheckbox(112, CQConfig.FW.Translate("#ssl"), CQConfig.FW.Translate("#info_ssl"), _account, "SSL");
					_fields.Fields.Add(mySSL);

					myLogin = new CGridFieldStandard(113, CQConfig.FW.Translate("#login"), CQConfig.FW.Translate("#info_login"), _account, "Login");
					_fields.Fields.Add(myLogin);
				}
			}
		}

		/// <summary>
		/// Appends a POP3 account without SSL; setting ProtocolType already sets port 110. The
		/// returned item's ID is the new index, e.g. 3 when three accounts existed.
		/// </summary>
		public CPluginListItem CreateChild()
		{
			CEmailAccount _account = new CEmailAccount();
			_account.ProtocolType = new CComboProtocolType("POP3");
			_account.Port = 110;
			_account.AccountName = "< " + CQConfig.FW.Translate("new_account") + " >";
			_AccountList.Add(_account);
			return new CPluginListItem(_AccountList.Count-1, _account);
		}

		/// <summary>
		/// Removes the account by reference; returns false when there is no child, no tag, or the
		/// account is not in the list.
		/// </summary>
		public bool DeleteChild(CPluginListItem _child)
		{
			if (_child != null && _child.Tag != null)
			{
				CEmailAccount _account = _child.Tag as CEmailAccount;
				return _AccountList.Remove(_account);
			}
			return false;
		}

		/// <summary>
		/// Reports every link: the five global ones first, then one per account in list order.
		/// Accounts are included even in user-defined mode.
		/// </summary>
		public void GetLinks(ref List<CPluginLink> _lst)
		{
			if (_lst != null)
			{
				_lst.Add(_KO1);
				_lst.Add(_KO2);
				_lst.Add(_KO3);
				_lst.Add(_KO4);
				_lst.Add(_KO5);
				foreach (CEmailAccount _account in _AccountList)
				{
					_lst.Add(_account.KO);
				}
			}
		}

		/// <summary>
		/// Writes one project element holding the mode, the interval minutes and the five link IDs
		/// as dpt1 to dpt5, then, in account mode, one account element per account. Booleans are
		/// written as "True" or "False", which Boolean.Parse reads back. Any exception yields null
		/// data.
		/// </summary>
		public void SaveToArray(out byte[] _data)
		{
			MemoryStream _mem = new MemoryStream();
			XmlWriter _writer = XmlWriter.Create(_mem);
			try
			{
				_writer.WriteStartElement("project");
				_writer.WriteAttributeString("userdefine", UserDefine.ToString());
				_writer.WriteAttributeString("interval", Interval.GetInterval());
				_writer.WriteAttributeString("dpt1", KO1.ID.ToString());
				_writer.WriteAttributeString("dpt2", KO2.ID.ToString());
				_writer.WriteAttributeString("dpt3", KO3.ID.ToString());
				_writer.WriteAttributeString("dpt4", KO4.ID.ToString());
				_writer.WriteAttributeString("dpt5", KO5.ID.ToString());
				// In user-defined mode no account elements are written, so loading that data
				// yields no accounts.
				if (!UserDefine)
				{
					foreach (CEmailAccount _account in _AccountList)
					{
						_writer.WriteStartElement("account");
						_writer.WriteAttributeString("accountname", _account.AccountName);
						_writer.WriteAttributeString("dpt", _account.KO.ID.ToString());
						// The state attribute is always written as "active".
						_writer.WriteAttributeString("state", "active");
						_writer.WriteAttributeString("protocol", _account.ProtocolType.ToString());
						_writer.WriteAttributeString("server", _account.Server);
						_writer.WriteAttributeString("port", _account.Port.ToString());
						_writer.WriteAttributeString("ssl", _account.SSL.ToString());
						_writer.WriteAttributeString("login", _account.Login);
						_writer.WriteEndElement();
					}
				}
				_writer.WriteEndElement();
				_writer.Flush();
				_writer.Close();
				// The writer is closed before the buffer is copied, so the array holds the
				// complete output.
				_data = _mem.ToArray();
			}
			catch (Exception)
			{
				_data = null;
			}
		}

		/// <summary>
		/// Reads the project element that SaveToArray writes. Each link ID is looked up in the
		/// host: a found object supplies the caption, and a missing one resets the link to
		/// unassigned. Loaded accounts are appended to the current list.
		/// </summary>
		public void LoadFromArray(byte[] _data)
		{
			string _value = null;
			CHsBase _item = null;
			if (_data != null)
			{
				XmlReader _reader = XmlReader.Create(new MemoryStream(_data));
				_reader.MoveToContent();
				try
				{
					_value = _reader.GetAttribute("userdefine");
					// Setting UserDefine goes through SetUserDefine, so grid visibility follows
					// the loaded mode.
					if (_value != null) { UserDefine = Boolean.Parse(_value); }

					// The interval attribute is required: a missing or non-numeric value throws
					// into the catch, and every setting after it keeps its current value.
					Interval = new CComboInterval(Int32.Parse(_reader.GetAttribute("interval")));

					_value = _reader.GetAttribute("dpt1");
					if (_value != null) { KO1.ID = Int32.Parse(_value); }
					_item = CQConfig.FW.GetObject(KO1.ID);
					if (_item != null)
					{
						KO1.Text = _item.GetCaption() ?? "";
					}
					else
					{
						KO1.ID = 0;
						KO1.Text = "?";
					}

					_value = _reader.GetAttribute("dpt2");
					if (_value != null) { KO2.ID = Int32.Parse(_value); }
					_item = CQConfig.FW.GetObject(KO2.ID);
					if (_item != null)
					{
						KO2.Text = _item.GetCaption() ?? "";
					}
					else
					{
						KO2.ID = 0;
						KO2.Text = "?";
					}

					_value = _reader.GetAttribute("dpt3");
					if (_value != null) { KO3.ID = Int32.Parse(_value); }
					_item = CQConfig.FW.GetObject(KO3.ID);
					if (_item != null)
					{
						KO3.Text = _item.GetCaption() ?? "";
					}
					else
					{
						KO3.ID = 0;
						KO3.Text = "?";
					}

					_value = _reader.GetAttribute("dpt4");
					if (_value != null) { KO4.ID = Int32.Parse(_value); }
					_item = CQConfig.FW.GetObject(KO4.ID);
					if (_item != null)
					{
						KO4.Text = _item.GetCaption() ?? "";
					}
					else
					{
						KO4.ID = 0;
						KO4.Text = "?";
					}

					_value = _reader.GetAttribute("dpt5");
					if (_value != null) { KO5.ID = Int32.Parse(_value); }
					_item = CQConfig.FW.GetObject(KO5.ID);
					if (_item != null)
					{
						KO5.Text = _item.GetCaption() ?? "";
					}
					else
					{
						KO5.ID = 0;
						KO5.Text = "?";
					}

					// A self-closing project element holds no accounts, so the loop is skipped;
					// otherwise each later element named account becomes an account, and other
					// elements are ignored.
					if (!_reader.IsEmptyElement)
					{
						while (_reader.Read())
						{
							if (_reader.NodeType == XmlNodeType.Element)
							{
								switch (_reader.Name)
								{
									case "account":
										CEmailAccount _account = new CEmailAccount();
										_account.AccountName = _reader.GetAttribute("accountname");

										_value = _reader.GetAttribute("dpt");
										if (_value != null) { _account.KO.ID = Int32.Parse(_value); }
										_item = CQConfig.FW.GetObject(_account.KO.ID);
										if (_item != null)
										{
											_account.KO.Text = _item.GetCaption() ?? "";
										} else {
											_account.KO.ID = 0;
											_account.KO.Text = "?";
										}

										// The protocol is set before SSL, and SSL before port,
										// because both setters rewrite Port. Reading the port last
										// keeps the stored value, e.g. IMAP with SSL True and port
										// 1993 ends with 1993 rather than 993.
										_account.ProtocolType = new CComboProtocolType(_reader.GetAttribute("protocol"));

										_account.Server = _reader.GetAttribute("server");

										_value = _reader.GetAttribute("ssl");
										if (_value != null) { _account.SSL = Boolean.Parse(_value); }

										_value = _reader.GetAttribute("port");
										if (_value != null) { _account.Port = Int32.Parse(_value); }

										_account.Login = _reader.GetAttribute("login");

										_AccountList.Add(_account);
										break;
								}
							}
						}
					}
				}
				catch
				{
					// Any parse failure is logged once; settings and accounts read before it stay
					// applied.
					CQConfig.FW.LogError("Email-Projektdaten ungültig");
				}
				_reader.Close();
			}
		}

		/// <summary>
		/// Every configuration is accepted and no error items are added.
		/// </summary>
		public bool Validate(ref List<CPluginErrorItem> _lst)
		{
			return true;
		}

		public void Free()
		{
		}

		public bool CanAddChilds()
		{
			return true;
		}

		public bool CanDeleteChilds()
		{
			return true;
		}

		public bool CanMoveChilds()
		{
			return true;
		}

		/// <summary>
		/// Moves the account one place up; the first account, at index 0, stays where it is.
		/// </summary>
		public void MoveChildUp(CPluginListItem _child)
		{
			if (!(_child.Tag != null && _child.Tag is CEmailAccount))
			{
				// wenn der ausgewählter child nicht gesetzt wurde, dann ignorieren
				return;
			}

			CEmailAccount _account = _child.Tag as CEmailAccount;
			int _index = _AccountList.IndexOf(_account);
			if (_index > 0)
			{
				_AccountList.Remove(_account);
				_AccountList.Insert(_index - 1, _account);
			}
		}

		/// <summary>
		/// Moves the account one place down; the last account stays where it is.
		/// </summary>
		public void MoveChildDown(CPluginListItem _child)
		{
			if (!(_child.Tag != null && _child.Tag is CEmailAccount))
			{
				// wenn der ausgewählter child nicht gesetzt wurde, dann ignorieren
				return;
			}

			CEmailAccount _account = _child.Tag as CEmailAccount;
			int _index = _AccountList.IndexOf(_account);
			if (_index < _AccountList.Count - 1)
			{
				_AccountList.Remove(_account);
				_AccountList.Insert(_index + 1, _account);
			}
		}

		public void OnGridChanged()
		{
		}

		public string GetHelpTopic()
		{
			return "html/index.htm";
		}

		/// <summary>
		/// Dropping objects onto this plugin is not supported: CanDrop refuses, and the drop
		/// handlers do nothing.
		/// </summary>
		public bool CanDrop(DragDropDestination _destination, CHsBase _item, int _fieldID)
		{
			return false;
		}

		public void DropOverGrid(CHsBase _item, int _fieldID)
		{
			return;
		}

		public CPluginListItem DropOverList(CHsBase _item)
		{
			return null;
		}
		#endregion
	}
}
