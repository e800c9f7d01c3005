/*
 * Shows a screen for changing the login ID, backed by ChangeLoginIDViewModel through MvvmCross.
 * OnCreate loads the layout, looks up the change button, and then calls initComponent, which finds
 * Cancel and wires both click handlers. The change button shows a progress dialog, validates
 * through the view model, awaits the update, and on success moves to the login page. Cancel and
 * the back key both open a confirmation dialog whose Yes closes the view model.
 */
using System;
using Android.Content.Res;
using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;
using Android.Widget;
using CynoRex.ViewModels;
using Android.Views;
using Android.Content;
using System.Threading;
using Plugin.Connectivity;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// NoHistory keeps this activity off the back stack, so leaving it does not allow returning to
    /// it.
    /// </summary>
    [Activity(Label = "ChangeLoginIDView"
         , Theme = "@android:style/Theme.Holo.Light.NoActionBar"
        , NoHistory = true)]
    public class ChangeLoginIDView : MvxActivity
    {
        
        /// <summary>
        /// Static reference to the latest created instance, set in OnCreate; the click handler uses
        /// it to show the progress dialog and to post work to the UI thread.
        /// </summary>
        public static ChangeLoginIDView _context;
        Resources res;
        TextView Cancel;
        TextView Changephonenum;
        ProgressDialog progressdialog;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // _context is set before res because res is read through it.
            _context = this;
            res = _context.Resources;
            base.OnCreate(savedInstanceState);


            SetContentView(Resource.Layout.ChangeLoginIDView);

            // This lookup must come before initComponent, because Onclick subscribes to
            // Changephonenum's Click and would throw on a null view.
            Changephonenum = FindViewById<TextView>(Resource.Id.changeloginbtn);


            initComponent();





        }
        protected override void OnDestroy()
        {

            base.OnDestroy();
            Finish();
        }
        /// <summary>
        /// The back key does not close the screen directly; it opens the same confirmation that
        /// Cancel uses.
        /// </summary>
        public override void OnBackPressed()
        {
            QuitDialogBox();
        }
        public void initComponent()
        {

            Cancel = FindViewById<TextView>(Resource.Id.Cancelbutttonchangeloginitem);
            Onclick();

        }
        public void Onclick()
        {
            Cancel.Click += delegate
            {
                QuitDialogBox();


            };
            Changephonenum.Click += delegate
            {




                // The cast assumes the bound view model is a ChangeLoginIDViewModel; any other
                // type throws InvalidCastException.
                var myTypedView = (ChangeLoginIDViewModel)this.ViewModel;






                // The dialog is kept in a field so that every branch below can hide it.
                progressdialog = Android.App.ProgressDialog.Show(_context, "", "Updating, please wait...");


                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    // The whole body, including the awaited update, runs on the UI thread. The
                    // await lets the UI keep running while the update is pending.
                    _context.RunOnUiThread(async () =>
                    {


                        // When validation fails, no update is attempted and only the dialog is
                        // hidden.
                        if (myTypedView.CheckUpdateLoginIDValidation())
                        {
                            if (await myTypedView.UpdateLoginID())
                            {
                                System.GC.Collect();

                                _context.RunOnUiThread(() =>
                                {
                                    progressdialog.Hide();
                                });

                                System.GC.Collect();

                                // Only a successful update navigates to the login page; a failed
                                // one leaves the user here with the dialog hidden.
                                myTypedView.GotoLoginPage();

                                
                            }
                            else
                            {
                                System.GC.Collect();

                                _context.RunOnUiThread(() =>
                                {
                                    progressdialog.Hide();
                                });

                                System.GC.Collect();


                            }
                        }
                        else
                        {
                            System.GC.Collect();

                            _context.RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                            });

                            System.GC.Collect();

                        }
                        // This runs after whichever branch finished, so the dialog is hidden on
                        // every path that completes normally.
                        _context.RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                        });
                    });
                })).Start();



            };
        }
        /// <summary>
        /// The buttons are registered with empty delegates so that they exist. Their real Click
        /// handlers are attached after Show, because GetButton returns null before the dialog is
        /// shown.
        /// </summary>
        private void QuitDialogBox()
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle(res.GetString(Resource.String.exitmessage));
            builder.SetNegativeButton(res.GetString(Resource.String.cancel), delegate { });
            builder.SetPositiveButton(res.GetString(Resource.String.yes), delegate { });
            Android.App.AlertDialog dialog = builder.Create();
            dialog.Show();
            Button negativebuttton = dialog.GetButton((int)DialogButtonType.Negative);
            dialog.GetButton((int)DialogButtonType.Positive).Click += (sender, args) =>
            {
                dialog.Dismiss();



                ((ChangeLoginIDViewModel)ViewModel).Close();



            };

            negativebuttton.Click += (sender, args) =>
            {

                dialog.Dismiss();

            };

        }


    }
}
