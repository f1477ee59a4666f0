/*
 * Event data pairing a stream writer with a sequence of items, so a handler gets both and can swap
 * the writer.
 */
using System;
using System.Collections.Generic;

namespace Wellatix.Klex.Client 
{
	public class ExportEventArgs<T> : EventArgs
	{
		private System.IO.StreamWriter streamWriter;
		private IEnumerable<T> list;

		public ExportEventArgs(System.IO.StreamWriter streamWriter, IEnumerable<T> list)
		{
			this.streamWriter = streamWriter;
			this.list = list;
		}

		public System.IO.StreamWriter StreamWriter
		{
			get { return this.streamWriter; }
			set { this.streamWriter = value; }
		}

		/// <summary>
		/// Read-only: the sequence stays as given at construction.
		/// </summary>
		public IEnumerable<T> List
		{ get { return this.list; } }
	}
}
