/*
 * Binds a list of ContactsList records to rows showing name, phone, mail and a checkbox, and
 * writes checkbox taps back into each record's CheckItem so the state survives redrawing.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.Views;
using System;

namespace TalraFen
{
    public class ListContactAdapter : BaseAdapter<ContactsList>
    {
        List<ContactsList> _items;
        readonly Activity _context;

        public ListContactAdapter(Activity activity, IEnumerable<ContactsList> contacts)
        {
            // ToList copies the sequence into the adapter's own list, but the ContactsList objects
            // are shared with the caller, so CheckItem changes are visible outside.
            _items = contacts.ToList();
            _context = activity;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            // A fresh row is inflated on each call and its checkbox is set from CheckItem, so the
            // row reflects the stored state.
            var view = _context.LayoutInflater.Inflate(Resource.Layout.ContactRow, null);
            var contact = _items[position];
            var txtName = view.FindViewById<TextView>(Resource.Id.txtClientCardName);
            var txtPhone = view.FindViewById<TextView>(Resource.Id.txtClientCardPhone);
            var txtMail = view.FindViewById<TextView>(Resource.Id.txtClientCardMail);
            var chkContactBox = view.FindViewById<CheckBox>(Resource.Id.checkBoxContact);
            txtName.Text = contact.Name;
            txtPhone.Text = contact.Phone;
            txtMail.Text = contact.Mail;
            // The handler captures this row's position, which OnChkBtnClick uses to find the
            // record to update.
            chkContactBox.Click += (sender1, e1) => { OnChkBtnClick(sender1, e1, position); };
            chkContactBox.Checked = _items[position].CheckItem;

            return view;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override ContactsList this[int position]
        {
            get { return _items[position]; }
        }

        private void OnChkBtnClick(System.Object sender1, EventArgs e1, int index)
        {
            try
            {
                // The sender is the row's checkbox, whose Checked value already reflects the tap
                // when Click fires.
                var chkBox = (CheckBox)sender1;
                if (chkBox.Checked)
                {
                    _items[index].CheckItem = true;
                }
                else
                {
                    _items[index].CheckItem = false;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
    }

} // namespace
