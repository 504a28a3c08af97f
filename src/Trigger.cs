/*
 * Shows a black touch panel for trigger settings: ON/OFF buttons, Level and Delay spinners, and a
 * RETURN button, all built in Load from the shared Settings values. The ON/OFF choice is written
 * to Settings as soon as either button is clicked. Level and Delay are written back only when
 * RETURN is clicked, which then raises Return. Resize places every child control, but only once
 * Load has created them.
 */
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace ZallaRo
{
	public class Trigger : UserControl
	{
        private System.ComponentModel.IContainer components;
        private Button TriggerOn;
        private Button TriggerOff;
        private NumericUpDownTouch TriggerLevel;
        private NumericUpDownTouch TriggerDelay;
        private Button Exit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "Trigger";
            this.Size = new System.Drawing.Size(347, 338);
            this.Load += new System.EventHandler(this.Trigger_Load);
            this.Resize += new System.EventHandler(this.Trigger_Resize);
            this.ResumeLayout(false);
        }

        private Color[] TraceColor = new Color[3];

        /// <summary>
        /// Attaches to the parent straight away, but the child controls are not created until Load
        /// runs.
        /// </summary>
        public Trigger(Control c)
        {
            InitializeComponent();
            Parent = c;
        }

        /// <summary>
        /// Hides the panel by undocking it and shrinking it to zero size; Restore docks it to Fill
        /// again, which resizes it and so runs Trigger_Resize.
        /// </summary>
        public void Hibernate()
        {
            Dock = System.Windows.Forms.DockStyle.None;
            Width = 0;
            Height = 0;
            Visible = false;
            Enabled = false;
        }

        public void Restore()
        {
            Dock = System.Windows.Forms.DockStyle.Fill;
            Visible = true;
            Enabled = true;
        }

		public event ReturnEventHandler Return;
		protected virtual void OnReturn(ReturnEventArgs e)
		{
			Return(this, e);
		}

		/// <summary>
		/// Set at the end of Trigger_Load; until then the child controls are null and
		/// Trigger_Resize must not touch them.
		/// </summary>
		private bool Loaded;

		private void Trigger_Load(object sender, System.EventArgs e)
		{
			System.Drawing.Font fHuge;
			fHuge = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);

			TriggerOn = AddButton("ON");
			TriggerOn.Click += TriggerOn_Click;
			TriggerOff = AddButton("OFF");
			TriggerOff.Click += TriggerOff_Click;

			// The blue button marks the current Settings.TriggerOn state; the two click handlers
			// keep this pairing in step.
			if (Settings.TriggerOn)
			{
				TriggerOn.BackColor = Color.Blue;
				TriggerOff.BackColor = Color.Black;
			}
			else
			{
				TriggerOn.BackColor = Color.Black;
				TriggerOff.BackColor = Color.Blue;
			}

			Exit = AddButton("RETURN");
			Exit.Click += Exit_Click;

			TriggerLevel = new NumericUpDownTouch("Level", "dBm", -80, -40, 5);
			TriggerLevel.Parent = this;
			TriggerLevel.Visible = true;
			TriggerLevel.Enabled = true;
			TriggerLevel.Font = fHuge;

			// Level and Delay are read from Settings here and written back only in Exit_Click.
			TriggerLevel.Value = Settings.TriggerLevel;

			TriggerDelay = new NumericUpDownTouch("Delay", "x.1 us", 0, 10, 1);
			TriggerDelay.Parent = this;
			TriggerDelay.Visible = true;
			TriggerDelay.Enabled = true;
			TriggerDelay.Font = fHuge;

			TriggerDelay.Value = Settings.TriggerDelay;

			Loaded = true;
		}

		private void TriggerOff_Click(object sender, System.EventArgs e)
		{
			Settings.TriggerOn = false;
			TriggerOn.BackColor = Color.Black;
			TriggerOff.BackColor = Color.Blue;
		}

		private void TriggerOn_Click(object sender, System.EventArgs e)
		{
			Settings.TriggerOn = true;
			TriggerOn.BackColor = Color.Blue;
			TriggerOff.BackColor = Color.Black;
		}

		/// <summary>
		/// Every call creates its own font, and the button refits it through b_Resize whenever its
		/// size changes.
		/// </summary>
		private Button AddButton(string text)
		{
			Button b = default(Button);
			System.Drawing.Font fHuge;
			fHuge = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);

			b = new Button();
			b.Parent = this;
			b.Visible = true;
			b.Enabled = true;
			b.TextAlign = ContentAlignment.MiddleCenter;
			b.FlatAppearance.BorderSize = 2;
			b.FlatAppearance.BorderColor = Color.White;
			b.FlatStyle = FlatStyle.Flat;
			b.Font = fHuge;
			b.Text = text;
			b.ForeColor = Color.White;
			b.BackColor = Color.Black;
			b.Resize += b_Resize;

			return b;
		}

		private Label AddLabel(string text)
		{
			Label b = null;
			System.Drawing.Font fHuge;
			fHuge = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 36, FontStyle.Bold, GraphicsUnit.Point);

			b = new Label();
			b.Parent = this;
			b.Visible = true;
			b.Enabled = true;
			b.TextAlign = ContentAlignment.MiddleCenter;
			b.FlatStyle = FlatStyle.Flat;
			b.Font = fHuge;
			b.Text = text;
			b.ForeColor = Color.White;
			b.BackColor = Color.Black;
			b.Resize += b_Resize;

			return b;
		}

		private void b_Resize(object sender, System.EventArgs e)
		{
			Control b = (Control)sender;
			// Chooses a new font for the control's new size, passing 8 and 72 and a
			// seven-character sample string to Toolbox.MaxFont.
			b.Font = Toolbox.MaxFont(8, 72, b.Size, "XXXXXXX", b.Font);
		}

        private void Exit_Click(object sender, System.EventArgs e)
        {
			// The spinner values are cast to short and ushort here, so they must fit those types
			// when saved.
			Settings.TriggerLevel = (short)TriggerLevel.Value;
			Settings.TriggerDelay = (ushort)TriggerDelay.Value;
			OnReturn(new ReturnEventArgs(-2));
		}

		private void Trigger_Resize(object sender, System.EventArgs e)
		{
			if (!Loaded)
				return;

			// The height is split into five rows and four are used. At the designer size 347x338:
			// width 109, row height 63, control height 53, rows at 10, 73, 136 and 199.
			int buttonWidth = (Width - 20) / 3;
			int buttonHeight = (Height - 20) / 5;
			int buttonBorder = buttonHeight - 10;
			int top = 10;

			// ON ends at the centre line and OFF starts there, so the pair is centred; at width
			// 347 they sit at 64 and 173.
			TriggerOn.Left = Width / 2 - buttonWidth;
			TriggerOn.Top = top;
			TriggerOn.Width = buttonWidth;
			TriggerOn.Height = buttonBorder;
			TriggerOff.Left = Width / 2;
			TriggerOff.Top = top;
			TriggerOff.Width = buttonWidth;
			TriggerOff.Height = buttonBorder;

			top += buttonHeight;
			TriggerLevel.Left = 10;
			TriggerLevel.Top = top;
			TriggerLevel.Width = Width - 20;
			TriggerLevel.Height = buttonBorder;

			top += buttonHeight;
			TriggerDelay.Left = 10;
			TriggerDelay.Top = top;
			TriggerDelay.Width = Width - 20;
			TriggerDelay.Height = buttonBorder;

			top += buttonHeight;
			// RETURN is centred alone: 173 - 54 = 119 at width 347.
			Exit.Left = Width / 2 - buttonWidth / 2;
			Exit.Top = top;
			Exit.Width = buttonWidth;
			Exit.Height = buttonBorder;
		}
	}
}
