/*
 * Shared colors and drawing objects for two screens, kept as static read-only fields.
 */
using System.Drawing;

namespace ThermoMaster.Config
{
    static class FormHome
    {
        public static readonly Color NODE_BG_COLOR = SystemColors.GradientActiveCaption;
    }

    static class FormFilter
    {
        public static readonly Brush BORDER_BRUSH = Brushes.LightGray;
        /// <summary>
        /// Static initializers run in textual order, so the brush must stay declared above this
        /// pen.
        /// </summary>
        public static readonly Pen BORDER_PEN = new Pen(BORDER_BRUSH);
        public static readonly Color BUTTON_SELECTED_COLOR = SystemColors.GradientActiveCaption;
    }
}
