/*
 * Registers a renderer so every shared LoginEntry on Android is drawn with a rounded,
 * gray-outlined, transparent background and left padding, applied after the base renderer sets up
 * the native control.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using SellaRa.Droid.Renderer;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SellaRa.Renderer.LoginEntry), typeof(LoginEntryRenderer))]
namespace SellaRa.Droid.Renderer
{
    class LoginEntryRenderer : EntryRenderer
    {
        public LoginEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // The styling runs only when a native control exists, so no null view is touched.
            if (Control != null)
            {
                var shape = new GradientDrawable();
                
                shape.SetCornerRadius(5f);
                shape.SetStroke(2, Color.Gray);
                shape.SetColor(Android.Graphics.Color.Transparent);
                Control.SetBackground(shape);
                // Android padding is in pixels, and only the left edge is padded so the text
                // clears the rounded border.
                Control.SetPadding(30, 0, 0, 0);
              
            }

        }
    }

}
