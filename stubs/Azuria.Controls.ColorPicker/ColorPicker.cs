// Stand-in for Azuria's ColorPicker: a drop-down list of named colours, each shown with its swatch (see README.md).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Azuria.Controls.ColorPicker
{
	/// <summary>Which known colours a collection holds: System leaves out the system (UI element) colours.</summary>
	public enum KnownColorFilter
	{
		System
	}

	public class KnownColorCollection : List<Color>
	{
		public KnownColorCollection(KnownColorFilter filter)
		{
			foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				Color color = Color.FromKnownColor(known);
				if (!(filter == KnownColorFilter.System && color.IsSystemColor))
				{
					Add(color);
				}
			}
		}
	}

	public class ColorPicker : ComboBox
	{
		/// <summary>The colours listed; null empties the list.</summary>
		public new KnownColorCollection Items
		{
			set
			{
				base.Items.Clear();
				if (value != null)
				{
					foreach (Color color in value)
					{
						base.Items.Add(color.Name);
					}
				}
			}
		}

		/// <summary>The name of the chosen colour; setting it chooses the colour of that name.</summary>
		public new string SelectedText
		{
			get { return SelectedItem == null ? "" : (string)SelectedItem; }
			set { SelectedIndex = base.Items.IndexOf(value); }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				string name = (string)base.Items[e.Index];
				Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 20, e.Bounds.Height - 4);
				using (SolidBrush brush = new SolidBrush(Color.FromName(name)))
				{
					e.Graphics.FillRectangle(brush, swatch);
				}
				e.Graphics.DrawRectangle(Pens.Black, swatch);
				TextRenderer.DrawText(e.Graphics, name, e.Font, new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
			}
			e.DrawFocusRectangle();
		}
	}
}
