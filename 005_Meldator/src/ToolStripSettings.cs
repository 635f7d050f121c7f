/*
 * Stores a tool strip's name, row, location and visibility, and sorts settings by position: top to
 * bottom by Y, then, within the same Y, from right to left by X.
 */
using System;
using System.Drawing;

namespace Meldator
{
	[Serializable]
	public class ToolStripSettings : IComparable
	{
		#region Members

		public string Name { get; set; }
		public int Row { get; set; }
		public Point Location { get; set; }
		public bool Visible { get; set; }

		#endregion

		#region Constructors

		public ToolStripSettings()
		{
			Name = "Default";
			Row = 1;
			Location = new Point(0,0);
			Visible = false;
		}

		public ToolStripSettings(string sName, int nRow, Point ptLocation, bool bVisible)
		{
			Name = sName;
			Row = nRow;
			Location = ptLocation;
			Visible = bVisible;
		}

		#endregion

		public int CompareTo(object obj)
		{
			if(obj is null)
				return 1;
			if(obj is not ToolStripSettings toolStripSettings)
				throw new ArgumentException("Object is not a ToolStripSettings");

			if(this.Location.Y != toolStripSettings.Location.Y)
				return this.Location.Y - toolStripSettings.Location.Y;
			// Operands are reversed here: X 50 against X 20 gives -30, so the strip further right
			// sorts first.
			return toolStripSettings.Location.X - this.Location.X;
		}
	}
}
