/*
 * A PropertyGrid with its toolbar hidden that repaints itself in the colour scheme from
 * CustomControlOptions. On every Paint it copies control, window and text colours onto the grid's
 * back, help, view, line and category colours. It uses the per-instance override when one is set
 * and otherwise the shared CustomControlManager options, so a scheme change shows on the next
 * repaint.
 */
using System;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomPropertyGrid : PropertyGrid
    {
        private CustomControlOptions m_controlOptionsOverride;

        // -- Constructor(s) --
        public CustomPropertyGrid()
        {
            this.ToolbarVisible = false;
            this.Paint += new PaintEventHandler( OnPaint );
        }

        // -- Member Function(s) --
        private void OnPaint( Object sender, PaintEventArgs e )
        {
            CustomControlManager ccm = CustomControlManager.GetInstance();
            // The override is read on every paint, so assigning or clearing it takes effect the
            // next time the grid paints.
            CustomControlOptions ccOptions = ( m_controlOptionsOverride != null ) ?
                m_controlOptionsOverride : ccm.CustomControlOptions;

            // Each colour is written only when it differs, so a paint with the scheme already
            // applied assigns nothing; window colours drive the help and view panes, and control
            // colours drive the background and lines.
            if ( BackColor != ccOptions.ControlColor )
                { BackColor = ccOptions.ControlColor; }

            if ( HelpBackColor != ccOptions.WindowColor )
                { HelpBackColor = ccOptions.WindowColor; }
            if ( HelpForeColor != ccOptions.WindowTextColor )
                { HelpForeColor = ccOptions.WindowTextColor; }

            if ( ViewBackColor != ccOptions.WindowColor )
                { ViewBackColor = ccOptions.WindowColor; }
            if ( ViewForeColor != ccOptions.WindowTextColor )
                { ViewForeColor = ccOptions.WindowTextColor; }

            if ( LineColor != ccOptions.ControlColor )
                { LineColor = ccOptions.ControlColor; }

            if ( CategoryForeColor != ccOptions.ControlTextColor )
                { CategoryForeColor = ccOptions.ControlTextColor; }
        }

        // -- Properties --
        /// <summary>
        /// Defines the color scheme being used by the control.  If set to null, the
        /// system value is used, if set to a different value, the other value is used.
        /// </summary>
        public CustomControlOptions ControlOptionsOverride
        {
            get { return m_controlOptionsOverride; }
            set { m_controlOptionsOverride = value; }
        }
    }
}
