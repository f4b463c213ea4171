// Stand-in für das Plug-in-Framework (de.oblavio_ha.config_framework) des oblavio HA Konfigurationsprogramms.
// Der Host ist nirgends zu haben: hier steht nur, was CConfigEmail aufruft, geschrieben aus seinen Aufrufen.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace de.oblavio_ha.config_framework
{
	public enum LinkTypes { None }

	public enum ItemChangedTypes { Changed, Deleted }

	public enum DragDropDestination { Grid, List }

	public class CPluginImageManager
	{
	}

	public class CPluginErrorItem
	{
	}

	// Objekt des Projekts (z.B. Kommunikationsobjekt)
	public class CHsBase
	{
		private string _Caption;

		public CHsBase(int _id, string _caption)
		{
			ID = _id;
			_Caption = _caption;
		}

		public int ID { get; set; }

		public string GetCaption()
		{
			return _Caption;
		}
	}

	public class CPluginLink
	{
		public int ID { get; set; }
		public string Text { get; set; }
		public LinkTypes ItemType { get; set; }
	}

	public class CPluginLinkCObject : CPluginLink
	{
	}

	public class CPluginListItem
	{
		public CPluginListItem(int _index, object _tag)
		{
			Index = _index;
			Tag = _tag;
		}

		public int Index { get; set; }
		public object Tag { get; set; }
	}

	public class CPluginListItems
	{
		public bool Sort { get; set; } = true;
		public List<CPluginListItem> Items { get; } = new List<CPluginListItem>();
	}

	// Feld im Grid des Hosts, gebunden an eine Eigenschaft des Ziels
	public class CGridField
	{
		public CGridField(int _id, string _caption, string _info, object _target, string _property)
		{
			ID = _id;
			Caption = _caption;
			Info = _info;
			Target = _target;
			Property = _property;
		}

		public int ID { get; }
		public string Caption { get; }
		public string Info { get; }
		public object Target { get; }
		public string Property { get; }
		public bool Visible { get; set; } = true;

		// liest und schreibt die Eigenschaft per Reflection, wie das Grid des Hosts
		public object Value
		{
			get { return Target.GetType().GetProperty(Property).GetValue(Target); }
			set
			{
				PropertyInfo _prop = Target.GetType().GetProperty(Property);
				if (value != null && !_prop.PropertyType.IsInstanceOfType(value))
				{
					value = Convert.ChangeType(value, _prop.PropertyType);
				}
				_prop.SetValue(Target, value);
			}
		}
	}

	public class CGridFieldStandard : CGridField
	{
		public CGridFieldStandard(int _id, string _caption, string _info, object _target, string _property)
			: base(_id, _caption, _info, _target, _property)
		{
		}
	}

	public class CGridFieldCheckbox : CGridField
	{
		public CGridFieldCheckbox(int _id, string _caption, string _info, object _target, string _property)
			: base(_id, _caption, _info, _target, _property)
		{
		}
	}

	public class CGridFieldCobject : CGridField
	{
		public CGridFieldCobject(int _id, string _caption, string _info, object _target, string _property)
			: base(_id, _caption, _info, _target, _property)
		{
		}
	}

	public class CGridFieldList : CGridField
	{
		public CGridFieldList(int _id, string _caption, string _info, object[] _items, object _target, string _property)
			: base(_id, _caption, _info, _target, _property)
		{
			Items = _items;
		}

		public object[] Items { get; }
	}

	public class CGridFields
	{
		public List<CGridField> Fields { get; } = new List<CGridField>();
	}

	// Framework-Objekt des Hosts
	public class CConfigFramework
	{
		// Objekte des Projekts; Beispiel und Tests füllen sie
		public List<CHsBase> Objects { get; } = new List<CHsBase>();

		// die Übersetzungstabellen des Hosts gibt es nicht: der Schlüssel kommt unverändert zurück
		public string Translate(string _key)
		{
			return _key;
		}

		public CHsBase GetObject(int _id)
		{
			return Objects.Find(_obj => _obj.ID == _id);
		}

		public void LogError(string _text)
		{
			Console.Error.WriteLine(_text);
		}
	}

	public static class CQConfig
	{
		public static CConfigFramework FW { get; } = new CConfigFramework();
	}

	public interface IPlugin
	{
		void Init(string _defaultLang, System.Xml.XmlReader _configXml, CPluginImageManager _images);
		void OnSelectNode(CGridFields _fields);
		void OnItemChanged(CHsBase _item, ItemChangedTypes _type);
		CPluginListItems GetChilds();
		void OnSelectChild(CPluginListItem _child, CGridFields _fields);
		CPluginListItem CreateChild();
		bool DeleteChild(CPluginListItem _child);
		void GetLinks(ref List<CPluginLink> _lst);
		void SaveToArray(out byte[] _data);
		void LoadFromArray(byte[] _data);
		bool Validate(ref List<CPluginErrorItem> _lst);
		void Free();
		bool CanAddChilds();
		bool CanDeleteChilds();
		bool CanMoveChilds();
		void MoveChildUp(CPluginListItem _child);
		void MoveChildDown(CPluginListItem _child);
		void OnGridChanged();
		string GetHelpTopic();
		bool CanDrop(DragDropDestination _destination, CHsBase _item, int _fieldID);
		void DropOverGrid(CHsBase _item, int _fieldID);
		CPluginListItem DropOverList(CHsBase _item);
	}
}
