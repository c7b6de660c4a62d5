/*
 * Draws a slice's vectors as colored arrows in a read-only spatial editor. Setting Slice to a
 * different object, or any change in visibility, rebuilds the drawing: the editor's shapes are
 * cleared, the slice fills lists of point pairs, each pair of distinct points becomes an arrow
 * colored by its list position, and the view is fitted to the arrows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    ///<summary>
    /// Displays a graphical representation of a <see cref="Slice"/> object
    ///</summary>
    public class SliceControl : UserControl
    {
        /// <summary>
        /// When null, the editor is left empty.
        /// </summary>
        private Slice slice;

        #region components

        private IContainer components;
        private Panel panel1;
        private SpatialEditor SpatialEditor;

        #endregion

        public SliceControl()
        {
            InitializeComponent();
        }

        #region Public Props

        ///<summary>
        /// Slice object to be displayed
        ///</summary>
        public Slice Slice
        {
            get { return slice; }
            set
            {
                // Assigning the same instance again does not redraw, so changes made inside that
                // slice show only after a visibility change.
                if (slice != value)
                {
                    slice = value;
                    UpdateControl();
                }
            }
        }

        #endregion

        private void UpdateControl()
        {
            SpatialEditor.Shapes.Clear();
            if (slice != null)
            {
                List<Point2D[]> vectors = null;
                List<String> names      = null;
                // Both lists start null and are filled through ref; the names are not used here.
                this.Slice.GetVectors(ref vectors, ref names);

                for (int i=0; i<vectors.Count; i++)
                {
                    Point2D[] lineData = vectors[i];
                    // The first point of a pair is the arrow's start and the second its head.
                    Point2D X = lineData[0]; Point2D Y = lineData[1];

                    if (X.X != Y.X || X.Y != Y.Y) // no use in displaying a vector with zero length
                    {
                        var shape = new ArrowShape
                                        {
                                            BeginPoint = X, 
                                            HeadPoint  = Y
                                        };
                        // The color follows the index: 0 water, 1 loads, 2 shear, 3 normal, 4
                        // interslice; arrows at index 5 or higher keep their default ForeColor.
                        switch (i)
                        {
                            case 0 : shape.ForeColor = Slice.WaterColor; break;
                            case 1 : shape.ForeColor = Slice.LoadsColor; break;
                            case 2 : shape.ForeColor = Slice.ShearColor; break;
                            case 3 : shape.ForeColor = Slice.NormalColor; break;
                            case 4 : shape.ForeColor = Slice.IntersliceColor; break;
                        }

                        SpatialEditor.AddShape(shape);
                    }
                }

                // Fitting runs after every arrow is added, so the extents cover them all.
                SpatialEditor.ZoomToExtents();
                SpatialEditor.MakeProportional();
            }
        }

        /// <summary>
        /// Runs on hide as well as show.
        /// </summary>
        private void SliceControl_VisibleChanged(object sender, EventArgs e)
        {
            UpdateControl();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The editor cannot be edited, panned or zoomed by the user, and refits and keeps
        /// proportions when resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SpatialEditor = new Quarovan.Standard.Forms.SpatialEditor();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.Controls.Add(this.SpatialEditor);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(301, 335);
            this.panel1.TabIndex = 0;
            // 
            // SpatialEditor
            // 
            this.SpatialEditor.AllowEditing = false;
            this.SpatialEditor.AllowPanning = false;
            this.SpatialEditor.AllowZooming = false;
            this.SpatialEditor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SpatialEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpatialEditor.EditorMode = Quarovan.Standard.Forms.EditorMode.Display;
            this.SpatialEditor.Location = new System.Drawing.Point(10, 10);
            this.SpatialEditor.MakeProportionalOnResize = true;
            this.SpatialEditor.Name = "SpatialEditor";
            this.SpatialEditor.Size = new System.Drawing.Size(281, 315);
            this.SpatialEditor.TabIndex = 1;
            this.SpatialEditor.ViewGrid = false;
            this.SpatialEditor.ZoomOnResize = true;
            // 
            // SliceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "SliceControl";
            this.Size = new System.Drawing.Size(301, 335);
            this.VisibleChanged += new System.EventHandler(this.SliceControl_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

}
