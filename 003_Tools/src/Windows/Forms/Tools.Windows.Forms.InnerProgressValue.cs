/*
 * Holds one level of a nested progress: its logical start and end, the maximum step count set for
 * it and the scale factor in force.
 */
using System;

namespace Tools.Windows.Forms
{
	class InnerProgressValue
	{
		private decimal segment = 1;
		private bool maximumWasSetted = false;
		private int startNo = 0;
		private int endNo = 100;
		private int maximum = 0;
		private string name;

		public InnerProgressValue() { }
		/// <summary>
		/// segment is assigned first because the StartNo and EndNo setters store value times
		/// Segment; with segment 0.5, StartNo 10 is stored as 5 and read back as 5 / 0.5 = 10, and
		/// a later Segment change rescales what is read.
		/// </summary>
		public InnerProgressValue(int startNo, int endNo, decimal segment, string name) 
		{ 
			this.segment = segment;
			this.StartNo = startNo; 
			this.EndNo = endNo; 
			if (StartNo == EndNo)
				InnerProgressForm2.TraceS.TraceWarning("Pozor, logicka začiatočná hodnota (" + StartNo + ") vnoreneho progressu je rovnaka ako koncova hodnota.");
			this.Name = name;
		}
		public bool MaximumWasSetted { get { return this.maximumWasSetted; } set { this.maximumWasSetted = value; } }
		public decimal Segment { get { return this.segment; } set { this.segment = value; } }
		public int StartNo { get { return (int)Math.Round((decimal)this.startNo / this.segment,0); } set { this.startNo = (int)((decimal)value * this.segment); } }
		public int EndNo { get { return (int)Math.Round((decimal)this.endNo / this.segment,0); } set {  this.endNo = (int)((decimal)value*this.segment); } }
		public int Maximum { get { return this.maximum; } set { this.maximum = value; } }
		public string Name { get { return this.name; } set { this.name = value; } }
	}
}
