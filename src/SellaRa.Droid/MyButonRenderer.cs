/*
 * This Android renderer for SellaRa.Renderer.Buton replaces the native button background with a
 * rounded rectangle. The rectangle is built from the element's background colour, border width,
 * border colour and corner radius. The drawable is built when the element attaches and rebuilt
 * when a border property changes.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using System;
using SellaRa.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SellaRa.Renderer.Buton), typeof(MyButonRenderer))]
namespace SellaRa.Droid
{
    [Obsolete]
    public class MyButonRenderer : ButtonRenderer
    {
        GradientDrawable _gradientBackground;
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            SellaRa.Renderer.Buton view = (SellaRa.Renderer.Buton)Element;
            if (view == null)
                return;
            Paint(view);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only the three border properties trigger a repaint; other changes keep the current
            // drawable.
            if (e.PropertyName == SellaRa.Renderer.Buton.CustomBorderColorProperty.PropertyName || e.PropertyName == SellaRa.Renderer.Buton.CustomBorderRadiusProperty.PropertyName ||
               e.PropertyName == SellaRa.Renderer.Buton.CustomBorderWidthProperty.PropertyName)
            {
                if (Element != null)
                {
                    Paint((SellaRa.Renderer.Buton)Element);
                }
            }

        }

        private void Paint(SellaRa.Renderer.Buton view)
        {
            _gradientBackground = new GradientDrawable();
            _gradientBackground.SetShape(ShapeType.Rectangle);
            _gradientBackground.SetColor(view.CustomBackgroundColor.ToAndroid());
            // The border width goes in as raw pixels, while the corner radius below is converted
            // from dp.
            _gradientBackground.SetStroke(view.CustomBorderWidth, view.CustomBorderColor.ToAndroid());
            _gradientBackground.SetCornerRadius(DpToPixels(this.Context, Convert.ToSingle(view.CustomBorderRadius)));
            Control.SetBackground(_gradientBackground);
        }

        /// <summary>
        /// Multiplies dp by the display density. For example, 10 dp at density 2.75 gives 27.5 px.
        /// </summary>
        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }

    }
}
