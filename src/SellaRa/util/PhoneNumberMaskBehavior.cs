/*
 * Behavior for MyEntry that reuses LoginPhoneNumberMaskBehavior's text-changed handler. It
 * subscribes when attached and unsubscribes when detached, so a removed entry no longer runs the
 * handler.
 */
using SellaRa.Renderer;
using Xamarin.Forms;

namespace SellaRa.util
{
    public class PhoneNumberMaskBehavior : Behavior<MyEntry>
    {
        protected override void OnAttachedTo(MyEntry entry)
        {
            entry.TextChanged += LoginPhoneNumberMaskBehavior.OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(MyEntry entry)
        {
            entry.TextChanged -= LoginPhoneNumberMaskBehavior.OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }
    }
}
