/*
 * Event data holding one tag string, set by the internal constructor and read-only afterwards.
 */
using System;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
	public class InquireCompletedEventArgs : EventArgs
	{
		private readonly string specialTag;

		internal InquireCompletedEventArgs(string specialTag)
		{
			this.specialTag = specialTag;
		}

		public string SpecialTag
		{
			get { return specialTag; }
		}
	}
}
