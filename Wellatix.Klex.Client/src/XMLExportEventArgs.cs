using System;
using System.Collections.Generic;
using System.Xml;

namespace Wellatix.Klex.Client
{
	/// <summary>
	/// Carries the XML writer and the records to an export handler.
	/// </summary>
	public class XMLExportEventArgs<T> : EventArgs
	{
		public XMLExportEventArgs(XmlTextWriter xmlTextWriter, IEnumerable<T> list)
		{
			XmlTextWriter = xmlTextWriter;
			List = list;
		}

		public XmlTextWriter XmlTextWriter { get; }

		public IEnumerable<T> List { get; }
	}
}
