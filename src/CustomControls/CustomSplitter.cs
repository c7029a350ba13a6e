/*
 * A splitter that takes its colours from the shared custom-control options and, when
 * MaintainProportions is on, keeps its split as a fraction of its parent's size. The fraction is
 * recomputed from SplitPosition after user drags or a restored option, and is applied again
 * whenever the parent raises Layout. OnParentChanged moves the Layout subscription to each new
 * parent. Hover swaps the back colour for a lighter highlight; the paint handler updates the
 * highlight always and the back colour only while the pointer is away. Load and save go through ApplicationOptions under a key
 * built from "CustomSplitter_" plus the control's Name, so two splitters with the same Name share
 * one stored position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelriRo;
using TelriRo.Applications;

namespace LanneRia.CustomControls
{
    public class CustomSplitter : Splitter, IOptionsProvider
    {
        // Member Variables

        private Control m_currentParent;
        /// <summary>
        /// The (-1, -1) size marks that no parent layout has been seen yet, so the first Layout
        /// only records the size and does not move the splitter.
        /// </summary>
        private Size m_previousParentSize = new Size( -1, -1 );
        private bool m_mouseOverHighlight = true;
        private float m_ratio;
        private bool m_maintainProportions;
        private bool m_mouseOver;
        private Color m_highlightColor = Color.Empty;
        private Color m_oldBackColor = Color.Empty;

        // Constructor(s)

        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomSplitter()
        {
            MouseEnter += new EventHandler( OnMouseEnter );
            MouseLeave += new EventHandler( OnMouseLeave );
            SplitterMoved += new SplitterEventHandler( OnSplitterMoved );
            Paint += new PaintEventHandler( OnPaint );
            ParentChanged += new EventHandler( OnParentChanged );
        }

        // Property Implementations
        public override Size MinimumSize
        {
            get
            {
               // The docked axis gets a thickness of 6 and the other axis 100000, e.g. a
               // Top-docked splitter reports 100000 x 6; the setter below discards any assigned
               // value.
               if ( Dock == DockStyle.Top || Dock == DockStyle.Bottom )             { return new Size( 100000, 6 ); }
               else if ( Dock == DockStyle.Left || Dock == DockStyle.Right )        { return new Size( 6, 100000 ); }
               else                                                                 { return new Size( 100000, 100000 ); }
            }
            set { }
        }

        // Member Functions
        public void LoadOptions( ApplicationOptions options )
        {
            // The stored value is cast straight to int, so it must be a boxed int or the cast
            // throws; a missing key returns null and leaves the splitter as it is.
            Object val = options.GetOption( String2.BuildString( "CustomSplitter_", Name ) );

            if ( val != null )
            {
                ProportionalSplitPosition = (int)val;
                // Recomputing the ratio here makes later parent resizes keep the restored
                // position's proportion instead of the old one.
                CalculateRatio();
            }
        }

        // Exception Safety: Strong Guarantee
        public void SaveOptions( ApplicationOptions options )
        {
            options.SetOption( String2.BuildString( "CustomSplitter_", Name ), ProportionalSplitPosition );
        }

        public bool MaintainProportions
        {
            get { return m_maintainProportions; }
            set
            {
                m_maintainProportions = value;
            }
        }

        public int ProportionalSplitPosition
        {
            get { return SplitPosition; }
            set
            {
                // Negative values are ignored entirely; for Top/Bottom or Left/Right docks the
                // value is clamped to the parent's client height or width, e.g. 500 in a
                // 300-pixel-high parent becomes 300, while other docks or no parent pass it
                // through unclamped.
                if ( value >= 0 )
                {
                    int val = value;

                    if ( Parent != null )
                    {
                        if ( Dock == DockStyle.Top || Dock == DockStyle.Bottom )
                            { val = (int)Math2.Clamp( value, 0, Parent.ClientSize.Height ); }
                        else if ( Dock == DockStyle.Left || Dock == DockStyle.Right )
                            { val = (int)Math2.Clamp( value, 0, Parent.ClientSize.Width ); }
                    }

                    SplitPosition = val;
                }
            }
        }

        public bool MouseOverHighlight
        {
            get { return true; }
            set { }
        }

        public bool MouseOver
            { get { return m_mouseOver; } }

        /// <summary>
        /// Stores SplitPosition divided by the parent's extent along the docked axis, e.g. 150 /
        /// 600 = 0.25; a zero extent, a zero position or no parent leaves the previous ratio
        /// unchanged.
        /// </summary>
        public void CalculateRatio()
        {
            if ( Parent != null )
            {
                if ( Dock == DockStyle.Top || Dock == DockStyle.Bottom )
                {
                    if ( Parent.ClientSize.Height > 0 && SplitPosition > 0 )
                    {
                        m_ratio = (float)SplitPosition / (float)Parent.ClientSize.Height;
                        return;
                    }
                }
                else if ( Dock == DockStyle.Left || Dock == DockStyle.Right )
                {
                    if ( Parent.ClientSize.Width > 0 && SplitPosition > 0 )
                    {
                        m_ratio = (float)SplitPosition / (float)Parent.ClientSize.Width;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the stored ratio rounded to the nearest pixel, e.g. 0.25 * 801 + 0.5 = 200.75,
        /// truncated to 200; it reads Parent without a null check, and its caller here runs only
        /// from the parent's Layout event.
        /// </summary>
        protected void AdjustSplitterPosition()
        {
            if ( Dock == DockStyle.Top || Dock == DockStyle.Bottom )
            {
                
                if ( Parent.ClientSize.Height > 0 && m_ratio > 0.0f )
                {
                    SplitPosition = (int)(m_ratio * Parent.ClientSize.Height + 0.5);
                    return;
                }
            }
            else if ( Dock == DockStyle.Left || Dock == DockStyle.Right )
            {
                if ( Parent.ClientSize.Width > 0 && m_ratio > 0.0f )
                {
                    SplitPosition = (int)(m_ratio * Parent.ClientSize.Width + 0.5);
                }
            }
        }

        private void OnMouseEnter( Object sender, EventArgs e )
        {
            // The current colour is saved so that leaving can restore it.
            if ( m_mouseOverHighlight )
            {
                m_oldBackColor = BackColor;
                BackColor = m_highlightColor;
            }

            m_mouseOver = true;
        }

        private void OnMouseLeave( Object sender, EventArgs e )
        {
            // Restores only if a colour was saved, then clears the saved value so a repeated leave
            // does nothing.
            if ( m_oldBackColor != Color.Empty )
            {
                BackColor = m_oldBackColor;
                m_oldBackColor = Color.Empty;
            }

            m_mouseOver = false;
        }

        private void OnSplitterMoved( Object sender, SplitterEventArgs sea )
        {
            // Only moves made while the pointer is over the splitter, i.e. user drags, update the
            // ratio; other position changes keep the stored proportion.
            if ( MouseOver ) { CalculateRatio(); }
        }

        private void OnPaint( Object sender, PaintEventArgs e )
        {
            CustomControlManager ccm = CustomControlManager.GetInstance();
            Color newBackColor = ccm.CustomControlOptions.ControlColor;

            // This is to allow the control to be updated to new changes to the form.  This significantly
            // speeds up the updating process.
            if ( !m_mouseOver && BackColor != newBackColor )
            {
                BackColor = newBackColor;
            }
            // Set on every paint, as a splitter that already shows the control colour (on a
            // CustomForm, say) never takes the branch above.
            m_highlightColor = ControlPaint.Light( newBackColor, ccm.CustomControlOptions.Gradient );
        }

        private void OnParentChanged( Object sender, EventArgs e )
        {
            // Parent already holds the new value when this fires, so the old parent is taken from
            // m_currentParent to unhook its Layout handler.
            Control newParent = Parent;

            if ( m_currentParent != null )
                { m_currentParent.Layout -= new LayoutEventHandler( Parent_Layout ); }

            if ( newParent != null )
                { newParent.Layout += new LayoutEventHandler( Parent_Layout ); }

            m_currentParent = newParent;
        }

        private void Parent_Layout( Object sender, LayoutEventArgs e )
        {
            if ( m_maintainProportions )
            {
                if ( m_previousParentSize.Width == -1 )
                {
                    m_previousParentSize = Parent.ClientSize;
                    return;
                }

                // Layouts where the parent is 15 pixels or smaller in either dimension are
                // skipped, and the recorded size is left unchanged.
                if ( Parent.ClientSize.Width > 15 && Parent.ClientSize.Height > 15 )
                {
                    AdjustSplitterPosition();
                    m_previousParentSize = Parent.ClientSize;
                }
            }
        }
    }
}
