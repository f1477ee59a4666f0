/*
 * Writes a sequence of items as delimited text. Export writes one header and then one body entry
 * per item, handing both steps to subclasses along with the shared writer and separator. WriteItem
 * is the subclasses' helper for writing a single value.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Wellatix.Klex.Client
{
	internal abstract class Exporter<T>
	{
		private readonly StreamWriter streamWriter;
		private readonly IEnumerable<T> list;
		private readonly string separator;

		public Exporter(StreamWriter streamWriter, IEnumerable<T> list, string separator)
		{
			this.streamWriter = streamWriter;
			this.list = list;
			this.separator = separator;
		}

		public void Export()
		{
			WriteHeaderToStream(this.streamWriter, this.separator);

			foreach (T item in this.list)
				WriteBodyToStream(this.streamWriter, item, this.separator);
		}

		protected void WriteItem(TextWriter stream, object item, bool quoteall = false)
		{
			if (item == null)
				return;

			string data = item.ToString();

			// Inner quotes are doubled and the whole value is wrapped in quotes, so a"b is written
			// as "a""b".
			if (quoteall)
				stream.Write('"' + data.Replace("\"", "\"\"") + '"');
			else
				stream.Write(data);
		}

		protected abstract void WriteHeaderToStream(StreamWriter stream, string separator);
		
		protected abstract void WriteBodyToStream(StreamWriter stream, T item, string separator);
	}
}
