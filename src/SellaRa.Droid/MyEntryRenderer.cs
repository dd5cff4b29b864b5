/*
 * Gives every Xamarin.Forms Entry on Android a transparent background with a 2 px gray border, 5
 * px rounded corners and 30 px left padding. This replaces the native default background.
 */
using SellaRa.Droid;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(MyEntryRenderer))]
namespace SellaRa.Droid
{
    class MyEntryRenderer : EntryRenderer
    {
        public MyEntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Control is null when no native view exists yet, and styling is skipped then.
            if (Control != null)
            {
                GradientDrawable shape = new GradientDrawable();
                shape.SetCornerRadius(5);
                shape.SetStroke(2, Android.Graphics.Color.Gray);
                shape.SetColor((int)Android.Graphics.Color.Transparent);
                Control.SetBackground(shape);
                Control.SetPadding(30, 0, 0, 0);
            }
        }
    }
}
