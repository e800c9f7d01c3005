/*
 * Binds a post's video clips to a RecyclerView of thumbnails. OnCreateViewHolder inflates an image
 * row and caches its ImageView. OnBindViewHolder sets the thumbnail from the clip's local path and
 * wires a tap that starts VideoPreview with the clip's id. Each holder keeps its current click
 * handler, so a recycled row can drop the old one.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// Shows one thumbnail per video clip of a post; a tap opens the clip in VideoPreview, as the audio list does.
    /// </summary>
    public class TodayPostVideoRecordedImageAdapterRecyclerView : RecyclerView.Adapter
    {
        private Activity context;
        List<videopost> items = new List<videopost>();

        public TodayPostVideoRecordedImageAdapterRecyclerView(Activity _context, List<videopost> items)
        {
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ReportMyselfImageViewRecycleList, parent, false);
            var img = v.FindViewById<ImageView>(Resource.Id.ImgMsgChatbox);
            return new MyView(v) { Imgv_ = img };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MyView;
            var item = items[position];
            // A null or empty thumbnail path shows the noimageselected drawable instead.
            if (!string.IsNullOrEmpty(item.videothumbnailImagelocalpath))
            {
                vh.Imgv_.SetImageURI(Android.Net.Uri.Parse(item.videothumbnailImagelocalpath));
            }
            else
            {
                vh.Imgv_.SetImageResource(Resource.Drawable.noimageselected);
            }

            // Holders are reused for other positions, so the handler bound earlier is removed
            // first. Without this, one tap would open every clip the row has shown.
            if (vh.ImgvClick != null)
                vh.Imgv_.Click -= vh.ImgvClick;
            // The lambda captures this position's item, so a tap opens the clip bound last to that
            // row.
            vh.ImgvClick = (sender, EventArgs) =>
            {
                try
                {
                    // VideoPreview reads FileFormat and, for "Video", looks the clip up by
                    // VideoPostID; the other extras are passed empty.
                    Intent intent = new Intent(context, typeof(VideoPreview));
                    intent.PutExtra("FileFormat", "Video");
                    intent.PutExtra("AudioPostID", "");
                    intent.PutExtra("AudioPostURL", "");
                    intent.PutExtra("VideoPostID", item.videopostid.ToString());
                    intent.PutExtra("VideoPostURL", "");
                    intent.PutExtra("Position", "");
                    intent.PutExtra("ViewName", "TodayPostByThreadView");
                    context.StartActivity(intent);
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
            };
            vh.Imgv_.Click += vh.ImgvClick;
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public ImageView Imgv_;
            public EventHandler ImgvClick;

            public MyView(View mview) : base(mview)
            {
            }
        }
    }
}
