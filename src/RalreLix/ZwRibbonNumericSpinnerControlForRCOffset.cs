/*
 * Wraps a numeric spinner built over the given framework element and passes its size, margin,
 * value, range, precision and tooltip straight through, so callers set them through this element.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using ZwRibbonControls;
using ZwRibbonSupport;
using ZwRibbonBase;

namespace RalreLix
{
    public class ZwRibbonNumericSpinnerControlForRCOffset : ZwWpfElement
    {
        protected ZwRibbonNumSpinnerCtrlBase mSpinnerCtrlBase;        
        public ZwRibbonNumericSpinnerControlForRCOffset(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {
            // The spinner gets a fresh GUID as its UID but shares this wrapper's parent and
            // framework element.
            mSpinnerCtrlBase = new ZwRibbonNumSpinnerCtrlBase(System.Guid.NewGuid().ToString(), parentElm, frameworkElm);

            // Grid.Column 1 takes effect only when the element ends up inside a Grid.
            mSpinnerCtrlBase.SetValue(Grid.ColumnProperty, 1);
        }

        public double Width
        {
            get
            {
                return mSpinnerCtrlBase.Width;
            }
            set
            {
                mSpinnerCtrlBase.Width = value;
            }
        }
        public double Height
        {
            get
            {
                return mSpinnerCtrlBase.Height;
            }
            set
            {
                mSpinnerCtrlBase.Height = value;
            }
        }
        public Thickness Margin
        {
            get
            {
                return mSpinnerCtrlBase.Margin;
            }
            set
            {
                mSpinnerCtrlBase.Margin = value;
            }
        }

        /// <summary>
        /// Value, Minimum and Maximum pass straight through; this class does not check that Minimum
        /// is at most Maximum or that Value lies between them.
        /// </summary>
        public double Value
        {
            get
            {
                return mSpinnerCtrlBase.Value;
            }
            set
            {
                mSpinnerCtrlBase.Value = value;
            }
        }

        public double Minimum
        {
            get
            {
                return mSpinnerCtrlBase.Minimum;
            }
            set
            {
                mSpinnerCtrlBase.Minimum = value;
            }
        }

        public double Maximum
        {
            get
            {
                return mSpinnerCtrlBase.Maximum;
            }
            set
            {
                mSpinnerCtrlBase.Maximum = value;
            }
        }
        /// <summary>
        /// Passed through unchanged, with no range check here.
        /// </summary>
        public int Precision
        {
            get
            {
                return mSpinnerCtrlBase.Precision;
            }
            set
            {
                mSpinnerCtrlBase.Precision = value;
            }
        }
        /// <summary>
        /// Write-only; the null check guards the field, which the constructor always sets.
        /// </summary>
        public object ToolTip
        {
            set
            {
                if (mSpinnerCtrlBase != null)
                {
                    mSpinnerCtrlBase.ToolTip = value;
                }
            }
        }       
    }
}
