/*
 * An IPv4 entry control made of four digit-only text boxes with dot labels between them. The
 * constructor adds them to Controls in alternating order, and LayoutParts places them by that
 * order. The key and text handlers limit input, clamp each part to 255 and move focus forward. The
 * three properties all read and write the same four boxes, so a value set through one is seen by
 * the others.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace SolleLor.Controles
{
  /// <summary>
  /// An IPv4 address typed in four boxes of up to three digits, separated by dots. An empty
  /// address reads "..." in stringIP (the value FrmSetting tests for).
  /// </summary>
  public class uctIpMask : UserControl
  {
    private readonly TextBox[] _parts = new TextBox[4];

    public uctIpMask()
    {
      SuspendLayout();
      for (int i = 0; i < _parts.Length; i++)
      {
        TextBox part = new TextBox();
        part.BorderStyle = BorderStyle.None;
        part.MaxLength = 3;
        part.TextAlign = HorizontalAlignment.Center;
        part.Name = "txtPart" + i;
        part.KeyPress += Part_KeyPress;
        part.TextChanged += Part_TextChanged;
        _parts[i] = part;
        Controls.Add(part);
        // No dot goes after the last box, so Controls holds part, dot, part, dot, part, dot, part,
        // which is the order LayoutParts relies on.
        if (i < _parts.Length - 1)
        {
          Label dot = new Label();
          dot.Text = ".";
          dot.AutoSize = false;
          dot.TextAlign = ContentAlignment.BottomCenter;
          dot.Name = "lblDot" + i;
          Controls.Add(dot);
        }
      }
      Size = new Size(210, 24);
      ResumeLayout(false);
      LayoutParts();
    }

    /// <summary>The four parts joined by dots ("..." when empty); setting it fills the boxes.</summary>
    public string stringIP
    {
      get { return string.Join(".", _parts.Select(p => p.Text.Trim())); }
      set
      {
        // Pieces past the fourth are ignored, and a missing piece clears its box, so "10.0.1"
        // leaves the last box empty. Text set here is not limited by MaxLength, but
        // Part_TextChanged still clamps it, so "300" becomes "255".
        string[] values = (value ?? string.Empty).Split('.');
        for (int i = 0; i < _parts.Length; i++)
        {
          _parts[i].Text = i < values.Length ? values[i].Trim() : string.Empty;
        }
      }
    }

    /// <summary>The four parts as bytes (an empty or invalid part counts as 0).</summary>
    public byte[] byteIP
    {
      get
      {
        return _parts.Select(p =>
        {
          byte b;
          return byte.TryParse(p.Text.Trim(), out b) ? b : (byte)0;
        }).ToArray();
      }
      set
      {
        // A null array leaves the boxes unchanged, and a shorter array clears the boxes it does
        // not reach.
        if (value == null) return;
        for (int i = 0; i < _parts.Length; i++)
        {
          _parts[i].Text = i < value.Length ? value[i].ToString() : string.Empty;
        }
      }
    }

    /// <summary>The address typed, or null while it is not a valid IPv4 address.</summary>
    public IPAddress IPAddress
    {
      get
      {
        IPAddress address;
        // Any empty box gives null without parsing, so a partly typed address such as "192.168.."
        // never reaches TryParse.
        if (_parts.Any(p => p.Text.Trim().Length == 0)) return null;
        return IPAddress.TryParse(stringIP, out address) ? address : null;
      }
      set
      {
        if (value != null)
        {
          stringIP = value.ToString();
        }
      }
    }

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      foreach (TextBox part in _parts) part.Font = Font;
    }

    protected override void OnBackColorChanged(EventArgs e)
    {
      base.OnBackColorChanged(e);
      foreach (Control control in Controls) control.BackColor = BackColor;
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      LayoutParts();
    }

    private void LayoutParts()
    {
      // Returns while the boxes are not yet created, since a resize can reach here before the
      // constructor loop has filled the array.
      if (_parts[0] == null) return;
      int dotWidth = 8;
      // Each dot gets 8 pixels and the boxes share the rest, at least 12 each. At the default
      // width 210, (210 - 24) / 4 = 46, which places the boxes at x 0, 54, 108 and 162.
      int width = Math.Max(12, (ClientSize.Width - 3 * dotWidth) / 4);
      int x = 0;
      int index = 0;
      foreach (Control control in Controls)
      {
        bool isPart = control is TextBox;
        control.SetBounds(x, 2, isPart ? width : dotWidth, Math.Max(10, ClientSize.Height - 4));
        x += isPart ? width : dotWidth;
        index++;
      }
    }

    private void Part_KeyPress(object sender, KeyPressEventArgs e)
    {
      TextBox part = (TextBox)sender;
      int index = Array.IndexOf(_parts, part);
      if (e.KeyChar == '.')
      {
        // A dot moves on to the next part.
        e.Handled = true;
        // The dot is always swallowed. Focus only moves when this box already has digits and is
        // not the last.
        if (index < _parts.Length - 1 && part.Text.Length > 0)
        {
          _parts[index + 1].Focus();
          _parts[index + 1].SelectAll();
        }
      }
      else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
      {
        // Any other non-digit is dropped, while control keys such as Backspace pass through.
        e.Handled = true;
      }
    }

    private void Part_TextChanged(object sender, EventArgs e)
    {
      TextBox part = (TextBox)sender;
      int value;
      // Setting Text raises TextChanged again. The second pass sees 255, which is not above the
      // limit, so it stops there.
      if (int.TryParse(part.Text, out value) && value > 255)
      {
        part.Text = "255";
        part.SelectionStart = part.Text.Length;
      }
      int index = Array.IndexOf(_parts, part);
      // Focused keeps values set through the properties from moving focus, so only a third typed
      // digit jumps to the next box.
      if (part.Focused && part.Text.Length == 3 && index < _parts.Length - 1)
      {
        _parts[index + 1].Focus();
        _parts[index + 1].SelectAll();
      }
    }
  }
}
