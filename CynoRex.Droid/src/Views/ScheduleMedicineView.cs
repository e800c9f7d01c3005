/*
 * Android screen for scheduling a medicine. It shows a doctor name and a start date, both read
 * from static ApiConstants fields. Tapping the doctor name sets two shared flags and opens
 * MyReport_My_OtherDoctorView. Tapping the date opens a date picker, and the picked day is written
 * back to the shared ApiConstants field.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using MvvmCross.Droid.Views;
using CynoRex.ViewModels;

namespace CynoRex.Droid.Views
{
    [Activity(Label = "ScheduleMedicineView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ScheduleMedicineView : MvxActivity
    {
        DateTime date;
        const int DATE_DIALOG_ID = 0;
        bool startdateclicked;

        TextView StartDate;
        TextView tv_NMS_doctorname;

        /// <summary>
        /// Hides the base property to expose it with its typed view model; the `as` cast yields
        /// null if the base holds another type.
        /// </summary>
        public new ScheduleMedicineViewModel ViewModel
        {
            get => base.ViewModel as ScheduleMedicineViewModel;
            set => base.ViewModel = value;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.scheduleMedicine);

            tv_NMS_doctorname = FindViewById<TextView>(Resource.Id.tv_NMS_doctorname);
            StartDate = FindViewById<TextView>(Resource.Id.sm_StartDate);

            tv_NMS_doctorname.Click += delegate {
                CynoRex.PCLUtils.ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "Yes";
                CynoRex.PCLUtils.ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "No";
                Intent Intent = new Intent(this, typeof(MyReport_My_OtherDoctorView));
                StartActivity(Intent);
            };

            tv_NMS_doctorname.Text = CynoRex.PCLUtils.ApiConstants.SchMedDoctorName;

            // Keeps the layout's own text when no schedule date has been stored yet.
            if (CynoRex.PCLUtils.ApiConstants.AddPrescriptionForScheduledate != "")
            {
                StartDate.Text = CynoRex.PCLUtils.ApiConstants.AddPrescriptionForScheduledate;
            }

            StartDate.Click += delegate {

                startdateclicked = true;

                ShowDialog(DATE_DIALOG_ID);
            };

        }

        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case DATE_DIALOG_ID:
                    {
                        // DatePickerDialog months are zero-based, hence `Month - 1`; UpdateDate
                        // then moves the picker to today, so the unset `date` field is never what
                        // the user sees.
                        DatePickerDialog picker = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                        DateTime minDate = DateTime.Today;

                        picker.UpdateDate(minDate);

                        return picker;
                    }
            }
            return null;
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;

            // The flag is set on the first tap and never cleared.
            if (startdateclicked == true)
            {
                StartDate.Text = date.ToString("dd-MM-yyyy");
                // The label shows day-month-year, while the shared field keeps year-month-day.
                CynoRex.PCLUtils.ApiConstants.AddPrescriptionForScheduledate = date.ToString("yyyy-MM-dd");
            }
        } 

        /// <summary>
        /// Overrides without calling base, so the back button does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            
        }
    }
}
