/*
 * Holds the settings for plotting one variable: the graphics style enum values, three color lists,
 * color band count, axes, smoothing, bar geometry, line width and symbol size. Instances are built
 * either from explicit values or by copying another style through CloneFrom, which both the copy
 * constructor and the Clone property use. Both paths give the new instance its own color lists, so
 * adding or removing colors on one style never changes another. The static DefaultStyle is shared
 * by all callers, so take Clone of it before changing any of its fields.
 */
using System;
using System.Collections.Generic;
using Melmedex.Graphics.Data.RenderStyle;
using Melmedex.Graphics.Data.VariableBase;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    public class VariableStyle
    {
        /// <summary>
        /// Stores each argument as given, except the three color lists, which are copied; passing a
        /// null list throws a NullReferenceException from ToArray.
        /// </summary>
        public VariableStyle(
            Melmedex.Graphics.Data.VariableBase.VariableStyle VarStyle,
            LineStyles LineStyle,
            DotStyles DotStyle,
            FillStyles FillStyle,
            List<Color> LineColors,
            List<Color> FillColors,
            List<Color> OutlineColors,
            ushort NumColorBands,
            Axis GradientAxis,
            bool Smoothing,
            float BarWidth,
            float BarOffset,
            uint LineWidth,
            uint SymbolSize,
            Axis ComponentSortAxis,
            bool ShowLinearInterpolation)
        {
            this.VarStyle = VarStyle;
            this.LineStyle = LineStyle;
            this.DotStyle = DotStyle;
            this.FillStyle = FillStyle;
            // Copying means a caller that later edits the list it passed in does not change this
            // style.
            this.LineColors = new List<Color>(LineColors.ToArray());
            this.FillColors = new List<Color>(FillColors.ToArray());
            this.OutlineColors = new List<Color>(OutlineColors.ToArray());
            this.NumColorBands = NumColorBands;
            this.GradientAxis = GradientAxis;
            this.Smoothing = Smoothing;
            this.BarWidth = BarWidth;
            this.BarOffset = BarOffset;
            this.LineWidth = LineWidth;
            this.SymbolSize = SymbolSize;
            this.ComponentSortAxis = ComponentSortAxis;
            this.ShowLinearInterpolation = ShowLinearInterpolation;
        }

        /// <summary>
        /// Field initializers run first, then CloneFrom overwrites every field, so the copy matches
        /// varStyle exactly; a null varStyle throws.
        /// </summary>
        public VariableStyle(VariableStyle varStyle)
        {
            CloneFrom(varStyle);
        }

        /// <summary>
        /// Colors from http://www.w3schools.com/tags/ref_colornames.asp
        /// </summary>
        public static class Colors
        {
            public static readonly Color RED = new Color(255, 0, 0);
            public static readonly Color GREEN = new Color(0, 255, 0);
            public static readonly Color BLUE = new Color(0, 0, 255);
            public static readonly Color PURPLE = new Color(255, 0, 255);
            public static readonly Color BLACK = new Color(0, 0, 0);

            public static readonly Color ORANAGE4 = new Color(139, 90, 0);
            public static readonly Color CYAN = new Color(0, 255, 255);
            public static readonly Color DARKGREEN = new Color(0, 100, 0);
            public static readonly Color NAVYBLUE = new Color(0, 0, 128);
            public static readonly Color YELLOW = new Color(255, 255, 0);
        }

        /// <summary>
        /// Static and mutable, so any change made here is seen by every user of the palette.
        /// </summary>
        public static List<Color> ColorPallette = new List<Color>()
        {
            Colors.RED, Colors.GREEN, Colors.BLUE, Colors.PURPLE, Colors.BLACK, Colors.ORANAGE4,
            Colors.CYAN, Colors.DARKGREEN, Colors.NAVYBLUE, Colors.YELLOW, Colors.RED
        };

        /// <summary>
        /// The default style for plotting a variable.
        /// </summary>
        public static VariableStyle DefaultStyle = new VariableStyle
        (
        Melmedex.Graphics.Data.VariableBase.VariableStyle.VARIABLE_LINE_AND_DOT,
        LineStyles.SOLID_LINE,
        DotStyles.CIRCLE_DOTS,
        FillStyles.NONE,
        new List<Color>() { Colors.RED },
        new List<Color>() { Colors.RED },
        new List<Color>(),
        0,
        Axis.X,
        true,
        0.0F,
        0.0F,
        1,
        6,
        Axis.Y,
        true
        );

        /// <summary>
        /// Each read builds a new instance, so two reads give two separate objects.
        /// </summary>
        public VariableStyle Clone
        {
            get { return new VariableStyle(this); }
        }

        /// <summary>
        /// Assigns new list objects rather than refilling the existing ones, so a list previously
        /// taken from this instance keeps its old contents after the call.
        /// </summary>
        public void CloneFrom(VariableStyle varStyle)
        {
            VarStyle = varStyle.VarStyle;
            LineStyle = varStyle.LineStyle;
            DotStyle = varStyle.DotStyle;
            FillStyle = varStyle.FillStyle;
            LineColors = new List<Color>(varStyle.LineColors.ToArray());
            FillColors = new List<Color>(varStyle.FillColors.ToArray());
            OutlineColors = new List<Color>(varStyle.OutlineColors.ToArray());
            NumColorBands = varStyle.NumColorBands;
            GradientAxis = varStyle.GradientAxis;
            Smoothing = varStyle.Smoothing;
            BarWidth = varStyle.BarWidth;
            BarOffset = varStyle.BarOffset;
            LineWidth = varStyle.LineWidth;
            SymbolSize = varStyle.SymbolSize;
            ComponentSortAxis = varStyle.ComponentSortAxis;
            ShowLinearInterpolation = varStyle.ShowLinearInterpolation;
        }

        /// <summary>
        /// Fully qualified because this class's own name, VariableStyle, hides the graphics enum
        /// type of the same name.
        /// </summary>
        public Melmedex.Graphics.Data.VariableBase.VariableStyle VarStyle;
        public LineStyles LineStyle;
        public DotStyles DotStyle;
        public FillStyles FillStyle;
        public List<Color> LineColors = new List<Color>();
        public List<Color> FillColors = new List<Color>();
        public List<Color> OutlineColors = new List<Color>();
        /// <summary>
        /// The constructors always overwrite this initial true.
        /// </summary>
        public bool ShowLinearInterpolation = true;
        public UInt16 NumColorBands;
        public Axis GradientAxis;
        public bool Smoothing;

        public float BarWidth;
        public float BarOffset;
        public UInt32 LineWidth;

        public UInt32 SymbolSize;

        public Axis ComponentSortAxis;
    }
}
