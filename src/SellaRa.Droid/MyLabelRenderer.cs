/*
 * This renderer for SellaRa.Renderer.MyLabel gives the native label a rounded rectangle background
 * in CurvedBackgroundColor. The corner radius is CurvedCornerRadius, converted from dp. The
 * background is built once, when the element attaches; this class does not react to later property
 * changes.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SellaRa.Droid;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;

[assembly: ExportRenderer(typeof(SellaRa.Renderer.MyLabel), typeof(MyLabelRenderer))]
namespace SellaRa.Droid
{
    class MyLabelRenderer : LabelRenderer
    {
        GradientDrawable _gradientBackground;
        public MyLabelRenderer(Context context) : base(context){}

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            SellaRa.Renderer.MyLabel view = (SellaRa.Renderer.MyLabel)Element;
            if (Control != null)
            {
                _gradientBackground = new GradientDrawable();
                _gradientBackground.SetShape(ShapeType.Rectangle);
                _gradientBackground.SetColor(view.CurvedBackgroundColor.ToAndroid());
                // The 4 px stroke uses the fill colour, so no separate outline is visible.
                _gradientBackground.SetStroke(4, view.CurvedBackgroundColor.ToAndroid()); //dış çizgi kalkınlığı, dış çizgi rengi
                _gradientBackground.SetCornerRadius(DpToPixels(this.Context, Convert.ToSingle(view.CurvedCornerRadius))); //köşe yarıçapı
                Control.SetBackground(_gradientBackground);
            }
        }
        /// <summary>
        /// Converts dp to pixels through the display density. At density 2.0, a radius of 8 dp
        /// becomes 16 px.
        /// </summary>
        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
