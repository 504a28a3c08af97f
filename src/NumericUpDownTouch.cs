/*
 * A row control holding one integer clamped to min..max. The - and + buttons step it through the
 * Value setter, which clamps the value and rewrites the value label. Each resize lays out the four
 * parts and refits their fonts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
	/// <summary>
	/// A touch-sized number row: title, value and units, with - and + buttons that step the value
	/// by step within min..max.
	/// </summary>
	public class NumericUpDownTouch : UserControl
	{
		private Label TitleLabel = new Label();
		private Label ValueLabel = new Label();
		private Button Down = new Button();
		private Button Up = new Button();
		private string Units;
		private int Min, Max, Step;
		private int _Value;

		public NumericUpDownTouch(string title, string units, int min, int max, int step)
		{
			Units = units;
			Min = min;
			Max = max;
			Step = step;
			BackColor = Color.Black;
			ForeColor = Color.White;
			foreach (Control c in new Control[] { TitleLabel, Down, ValueLabel, Up })
			{
				c.Parent = this;
				c.ForeColor = Color.White;
			}
			TitleLabel.Text = title;
			TitleLabel.TextAlign = ContentAlignment.MiddleLeft;
			ValueLabel.TextAlign = ContentAlignment.MiddleCenter;
			Down.Text = "-";
			Up.Text = "+";
			Down.FlatStyle = Up.FlatStyle = FlatStyle.Flat;
			// Steps go through Value so that clamping applies, and an overshoot lands on the
			// bound; for example, with min 0, max 10 and step 3, + from 9 gives 10.
			Down.Click += (s, e) => Value = _Value - Step;
			Up.Click += (s, e) => Value = _Value + Step;
			Resize += NumericUpDownTouch_Resize;
			// Value starts at min, so the label shows it before any layout happens.
			Value = min;
		}

		public int Value
		{
			get { return _Value; }
			set
			{
				_Value = Math.Max(Min, Math.Min(Max, value));
				ValueLabel.Text = _Value.ToString() + " " + Units;
			}
		}

		private void NumericUpDownTouch_Resize(object sender, EventArgs e)
		{
			// Title takes the left third; -, value and + share the rest, the value twice as wide.
			int w = (Width - Width / 3) / 4;
			TitleLabel.SetBounds(0, 0, Width / 3, Height);
			Down.SetBounds(Width / 3, 0, w, Height);
			ValueLabel.SetBounds(Width / 3 + w, 0, 2 * w, Height);
			Up.SetBounds(Width / 3 + 3 * w, 0, w, Height);
			// MaxFont is skipped while the control has no area, as happens before it is first
			// sized.
			if (Width > 0 && Height > 0)
			{
				TitleLabel.Font = Toolbox.MaxFont(8, 72, TitleLabel.Size, TitleLabel.Text + " ", Font);
				// The font is sized for the sample "-80" plus the units rather than for the
				// current value, so it stays steady as the value changes.
				ValueLabel.Font = Toolbox.MaxFont(8, 72, ValueLabel.Size, "-80 " + Units, Font);
				Down.Font = Up.Font = Toolbox.MaxFont(8, 72, Up.Size, "XX", Font);
			}
		}
	}
}
