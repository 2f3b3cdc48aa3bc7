using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TD.SandBar;
using welleZa;
using Xunit;

// The pen width and colour menus, made and chosen the way ScreenShot.cs and the editor's InitComboBoxes do.
public class WelleZaTests : BarFormTests
{
    [Fact]
    public void WidthMenuDrawsItsItemsAsLinesAndChecksTheChosenOne()
    {
        var widthMenu = new WidthMenu { Image = XInput.Swatch(Color.Blue), ToolTipText = "Pen" };
        toolBar.Items.Add(widthMenu);
        for (int i = 1; i < 8; i++)
        {
            var widthItem = new WidthMenuItem { Width = i, Checked = i == 2 };
            widthMenu.Items.Add(widthItem);
        }
        WidthMenuItem chosen = null;
        foreach (WidthMenuItem item in widthMenu.Items)
            item.Activate += (s, e) => chosen = (WidthMenuItem)s;
        Show();

        XInput.Click(toolBar, new Point(widthMenu.Bounds.Right - 4, widthMenu.Bounds.Y + widthMenu.Bounds.Height / 2));
        Assert.True(XInput.Until(() => widthMenu.OpenPopup?.Visible == true));
        PopupMenu popup = widthMenu.OpenPopup;
        Assert.IsType<WidthMenuPopup>(popup);
        XInput.Move(page, new Point(300, 250));
        foreach (WidthMenuItem item in widthMenu.Items)
        {
            int x = item.ButtonBounds.X + 50, y = item.ButtonBounds.Y, black = 0;
            for (; y < item.ButtonBounds.Bottom; y++)
                if (XInput.Pixel(popup, new Point(x, y)).ToArgb() == Color.Black.ToArgb())
                    black++;
            Assert.Equal(item.Width, black);
        }

        WidthMenuItem five = widthMenu.Items.Cast<WidthMenuItem>().First(i => i.Width == 5);
        XInput.Click(popup, five.ButtonBounds);
        Assert.Same(five, chosen);
        Assert.Equal(new[] { 5 }, widthMenu.Items.Cast<WidthMenuItem>().Where(i => i.Checked).Select(i => i.Width));
        Assert.Null(widthMenu.OpenPopup);
    }

    [Fact]
    public void ColorMenuShowsSwatchesAndChecksTheChosenColour()
    {
        var colorMenu = new ColorMenu { Image = XInput.Swatch(Color.Gray), ToolTipText = "Color" };
        toolBar.Items.Add(colorMenu);
        foreach (PropertyInfo pi in typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static))
        {
            var colorItem = new ColorMenuItem { Color = (Color)pi.GetValue(null, null) };
            colorItem.Checked = colorItem.Color == Color.Black;
            colorMenu.Items.Add(colorItem);
        }
        ColorMenuItem chosen = null;
        foreach (ColorMenuItem item in colorMenu.Items)
            item.Activate += (s, e) => chosen = (ColorMenuItem)s;
        Show();

        XInput.Click(toolBar, colorMenu.Bounds);
        Assert.True(XInput.Until(() => colorMenu.OpenPopup?.Visible == true));
        PopupMenu popup = colorMenu.OpenPopup;
        ColorMenuItem red = colorMenu.Items.Cast<ColorMenuItem>().First(i => i.Color == Color.Red);
        Point middle = new Point(red.ButtonBounds.X + red.ButtonBounds.Width / 2, red.ButtonBounds.Y + red.ButtonBounds.Height / 2);
        Assert.Equal(Color.Red.ToArgb(), XInput.Pixel(popup, middle).ToArgb());

        XInput.Click(popup, middle);
        Assert.Same(red, chosen);
        Assert.Equal(new[] { red }, colorMenu.Items.Cast<ColorMenuItem>().Where(i => i.Checked));
    }
}
