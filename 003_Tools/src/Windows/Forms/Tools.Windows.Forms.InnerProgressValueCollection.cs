/*
 * Maps step numbers of nested progress levels onto one overall scale of 0 to 1,000,000. The list
 * works as a stack that starts with a base level; SetMaxValue on the top level sets segment, the
 * overall units per step, and moves StartInnerNo, the overall offset, so GetValue converts a step
 * of the innermost level into an overall value. RemoveLast pops a level, takes back the previous
 * segment and recomputes the offset. While Locked is true, Add and RemoveLast only log a warning,
 * and SetMaxValue stops before changing the scale.
 */
using System;
using System.Collections.Generic;

namespace Tools.Windows.Forms
{
	class InnerProgressValueCollection:List<InnerProgressValue>
	{
		internal const int MaximumProgressValue = 1000000;
		private bool locked;
		private int startInnerNo = 0;

		private decimal segment = 1;
		private int maxValue = MaximumProgressValue;

		public InnerProgressValueCollection(string sourceTest)
		{
			InnerProgressForm2.TraceS.TraceInformation("Init progress collection from {0}", sourceTest);
			this.Add(new InnerProgressValue(0, MaximumProgressValue, this.segment,"Základný priebeh"));
		}
		public bool Locked { get { return this.locked; } set { this.locked = value; } }
		public decimal Segment { get { return this.segment; } set { this.segment = value; } }
		public int MaxValue { get { return this.maxValue; } set { InnerProgressForm2.TraceS.TraceInformation("Set Max value to: {0},segment {1}, startInerNo{2}, countIners {3}", value,this.Segment, this.StartInnerNo, this.Count); this.maxValue = value; } }
		public int StartInnerNo { get { return this.startInnerNo; } set { this.startInnerNo = value; } }
		public void   Add(int startNo, int endNo, string name) { Add(new InnerProgressValue(startNo,endNo,this.segment,name)); }
		public new void Add(InnerProgressValue innerProgressValue) 
		{
			if (this.locked)
			{
				InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Call add inner progress, but it is locked.");
				return; 
			}
			innerProgressValue.Segment = this.segment;
			base.Add(innerProgressValue); 
		}
		public void   RemoveLast() 
		{
			if (this.locked)
			{
				InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Call remove last inner progress, but it is locked.");
				return; 
			}
			InnerProgressValue last = this[this.Count-1];
			// Needs at least two levels; with only the base level this lookup throws.
			InnerProgressValue nextValue = this[this.Count-2];
			this.Remove(last);
			this.segment = nextValue.Segment;
			this.StartInnerNo = this.GetStartInnerNo();
		}
		private int GetStartInnerNo()
		{
			decimal ret = 0;
			foreach (InnerProgressValue v in this)
			{
				// StartNo times Segment gives back each level's stored scaled start, up to
				// rounding, and the sum is the offset in force for the remaining levels.
				ret = ret + v.StartNo * v.Segment;
			}
			return (int)ret;
		}

		public void SetMaxValue(int max)
		{ 
			SetMaxValue(max,this[this.Count - 1]); 
		}

		private void SetMaxValue(int max, InnerProgressValue innerProgressValue)
		{
			try
			{
				// nastav len hodnotu tohto lastValue
				innerProgressValue.MaximumWasSetted = true;

				// skontroluj, ci je nastaveny vsetky aj tie vnorene
				foreach (InnerProgressValue v in this)
				{
					// Every level, outer ones included, must have had SetMaxValue; the current
					// level is marked first so it passes its own check.
					if (!v.MaximumWasSetted)
						throw new Exception("Vnorený progress bar '" + v.Name + "' nemá nastavenú maximálnu hodnotu.");
				}

				if (this.locked)
				{
					InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Call set max value inner progress, but it is locked.");
					return;
				}
				// Zero would divide by zero in the segment formula below.
				if (max == 0)
					throw new Exception("Nepovolené nastavenie maximálnej hodnoty progress-baru na nulu. Počet vnorení: " + this.Count);

				this.StartInnerNo = (int)((decimal)innerProgressValue.StartNo * this.segment) + this.StartInnerNo;

				if (innerProgressValue.EndNo == innerProgressValue.StartNo)
					InnerProgressForm2.TraceS.TraceWarning("Pridaný novy vnorený progress, má rovnakú hodnotu logického začiatku a konca. Hodnota: " + innerProgressValue.EndNo);

				// Example: with the base level 0 to 1,000,000 and segment 1, SetMaxValue(200)
				// gives segment 5000 and offset 0; Add(10, 20, ...) then SetMaxValue(4) gives
				// offset 10 * 5000 = 50000 and segment (20 - 10) * 5000 / 4 = 12500, so
				// GetValue(2) = 75000, step 15 of 200 overall.
				this.segment = (decimal)(innerProgressValue.EndNo - innerProgressValue.StartNo) * this.segment / max;
				
				innerProgressValue.Segment = this.segment;
				innerProgressValue.Maximum = max;

				// MaxValue takes the first maximum set and keeps it through nested calls.
				this.MaxValue = (this.MaxValue == InnerProgressValueCollection.MaximumProgressValue) ? max : this.MaxValue;
			}
			catch (Exception ex)
			{
				// Errors, including the two thrown above, are only logged, so callers never see
				// them.
				InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
			}
		}
		public int GetValue(int i)
		{
			return (int)((decimal)i*this.segment + (decimal)this.StartInnerNo);
		}
	}
}
