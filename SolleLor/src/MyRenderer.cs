/*
 * Custom menu painting. Hovered or opened items get a flat fill and a text colour from OBSConst,
 * and every other case falls back to the professional renderer.
 */
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;

namespace SolleLor
{
    /// <summary>
    /// Main menu renderer: a hovered or opened item is drawn with the customisation's hover
    /// colours (OBSConst.menuItemMouseHoverColor and menuItemMouseHoverForeColor).
    /// </summary>
    public class MyRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                using (SolidBrush brush = new SolidBrush(OBSConst.menuItemMouseHoverColor))
                {
                    // The graphics are relative to the item, so the rectangle starts at the origin
                    // and covers the item's full size.
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
                }
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                // The colour is changed on the event args before base draws, so base renders the
                // text in that colour.
                e.TextColor = OBSConst.menuItemMouseHoverForeColor;
            }
            base.OnRenderItemText(e);
        }
    }
}
