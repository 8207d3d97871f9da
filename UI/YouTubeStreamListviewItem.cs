/*
 * Records a YouTube live broadcast part by part into one container file, converts it with ffmpeg
 * and can write tags into the result, while drawing its own state as a list item. GetQualities
 * parses the item's qualities on a background thread. The parsed or failed event then picks a
 * preferred quality or shows an error. Download checks the file name against existing files, opens
 * the output stream and starts the first part request. Each finished part in
 * WC_DownloadDataCompleted is appended and the next part URL is requested, polling while the
 * broadcast is online, until a stop, cancel, error or the broadcast ends. StartConversion then
 * runs the converter, whose status events lead to Complete or an error, and both raise
 * DownloadCompleted. The isRecording, Downloading and Converting flags, the shared client and the
 * file stream tie these steps together, and OnPaint reads them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Net;

using TagLib;

using Telvitor.Http;
using Telvitor.Logger;
using Telvitor.Parser;
using Telvitor.Resources;
using Telvitor.Settings;
using Telvitor.Converter;
using Telvitor.Controls;

using File = System.IO.File;

namespace Telvitor.UI
{
	internal class YouTubeStreamListviewItem : MediaListviewItem
	{
		/// <summary>
		/// Set once ImageAnimator.Animate has registered animatedLoader with OnFrameChanged. Later
		/// paints only update frames and draw them.
		/// </summary>
		private bool animating = false;
		/// <summary>
		/// One client per Download call, reused for every part of that recording. Stop and
		/// StopRecording cancel through it.
		/// </summary>
		private WebClient WC;

		private static readonly object locker = new object();

		/// <summary>
		/// Running byte total over all parts, shown in the "Recording" status.
		/// previousBytesReceived holds how much of the current part is already counted.
		/// </summary>
		private decimal bytesReceived = 0;
		private decimal previousBytesReceived = 0;

		private YouTubeStreamHandler streamHandler;

		/// <summary>
		/// True from Download until StopRecording, CancelRecording, a part error or the broadcast
		/// end. It decides whether a cancelled request deletes the file or keeps and converts it.
		/// </summary>
		private bool isRecording = false;

		private FileStream fileStream;

		/// <summary>
		/// Also the lock object for the Monitor sections in OnPaint that update and draw its
		/// frames.
		/// </summary>
		private Image animatedLoader = TelvitorResources.Busy_Loader;

		#region Properties

		public YouTubeItem Item
		{
			// The constructor only accepts a YouTubeItem, so this cast holds for the base item.
			get { return (YouTubeItem)base.item; }
		}

		/// <summary>
		/// Index into Item.Qualities. It is set by SelectPreferredQuality or the quality dialog.
		/// Download, DeleteExisting and StartConversion read it for the container extension and the
		/// stream handler.
		/// </summary>
		public int SelectedQuality
		{
			get;
			set;
		}

		#endregion Properties

		#region YouTubeListviewItem

		public YouTubeStreamListviewItem(YouTubeItem item)
			: base(item)
		{
			// Item.GetQualities, started by GetQualities, ends in one of these handlers.
			Item.QualitiesParsed += new Action(Item_QualitiesParsed);
			Item.QualitiesFailed += new Action<TelvitorException>(Item_QualitiesFailed);

			// Recordings start unconverted whatever the setting, so their output is the .mp4 from
			// StartConversion until the menu check box is ticked.
			Convert = false;
			// The base constructor built the menu while Convert still held the setting.
			SetMenuStrip();
		}

		private void Item_QualitiesFailed(TelvitorException ex)
		{
			// The error text depends on connectivity, so it is only chosen after the asynchronous
			// check reports back.
			HttpConnectivity.HasInternetConnectionAsync(this, delegate(bool hasInternet)
				{
					if (!hasInternet)
					{
						// Offline, the known error codes get fixed messages and nothing is logged
						// or reported.
						if (ex.ErrorCode == TelvitorExceptionCode.NoQualities)
							SetError("Could not find any qualities");
						else if (ex.ErrorCode == TelvitorExceptionCode.NoServerResponse)
							SetError("Server unavailable, please try again later");
						else
							SetError(ex.Message);

						Invalidate();
						return;
					}
					else
					{
						// Online, the failure is logged and reported against the item's link. The
						// inner exception's message is preferred when there is one.
						Reporter.Log(this.item.Link, ex);
						Reporter.Report(this.item.Link, ex);
						SetError("Error while downloading: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message));
						Invalidate();
					}
				});
		}

		private void Item_QualitiesParsed()
		{
			// The index must be chosen first, because the handler below is built from
			// Item.Qualities[SelectedQuality].
			SelectPreferredQuality();

			// create and set the streamhandler
			streamHandler = new YouTubeStreamHandler(Item.Qualities[SelectedQuality]);

			Redraw();
		}

		/// <summary>
		/// Example: with setting High and heights [1080, 720, 480], index 1 is chosen. With setting
		/// Medium and no 480 entry, nothing matches and index 0 is used. With Mobile and heights
		/// [720, 240, 144], index 1 is chosen.
		/// </summary>
		private void SelectPreferredQuality()
		{
			bool found = false;

			// Takes the first quality that matches the preferred setting. For Mobile that is any
			// height below 360, and for InsaneDefinition any height above 1080.
			for (int i = 0; i < Item.Qualities.Count; i++)
			{
				YouTubeQuality q = Item.Qualities[i];

				// get the preferred quality
				if (q.Height < 360 && TelvitorSettings.VideoQuality == VideoQuality.Mobile)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
				else if (q.Height == 360 && TelvitorSettings.VideoQuality == VideoQuality.Low)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
				else if (q.Height == 480 && TelvitorSettings.VideoQuality == VideoQuality.Medium)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
				else if (q.Height == 720 && TelvitorSettings.VideoQuality == VideoQuality.High)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
				else if (q.Height == 1080 && TelvitorSettings.VideoQuality == VideoQuality.HighDefinition)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
				else if (q.Height > 1080 && TelvitorSettings.VideoQuality == VideoQuality.InsaneDefinition)
				{
					found = true;
					SelectedQuality = i;
					break;
				}
			}

			// if the wanted quality was not found, set quality to the highest quality (which isn't necessarily better than the one we want)
			if (!found)
				SelectedQuality = 0;
		}

		/// <summary>
		/// With initialize, a fresh MetaInfo is filled. Otherwise the existing one is refilled, and
		/// a null one is left alone. The author goes into both Artist and Album.
		/// </summary>
		public override void SetMetaInfo(bool initialize)
		{
			if (initialize)
				MetaInfo = new MetaInfo();

			if (MetaInfo == null)
				return;

			MetaInfo.Title = Item.Title;
			MetaInfo.Artist = Item.Author;
			MetaInfo.Album = Item.Author;

			if (TelvitorSettings.DescriptionAsLyrics)
				MetaInfo.Description = Item.Description;

			if (TelvitorSettings.ParseTitleAndArtist && Item.Title.Contains("-"))
			{
				// Example: "Band - Song - Live" splits into "Band ", " Song " and " Live". That
				// gives Artist "Band" and Title "Song", and the third piece is dropped.
				string[] splitted = Regex.Split(Item.Title, "-");
				MetaInfo.Artist = splitted[0].Trim();
				MetaInfo.Title = splitted[1].Trim();
			}
		}

		public override void DownloadDefaultImage()
		{
			WebClient wc = HttpProvider.GetClient();

			try
			{
				// On success the thumbnail becomes the cover. Only WebException is caught here.
				MemoryStream ms = new MemoryStream(wc.DownloadData(Item.StandardThumbnailURL));
				MetaInfo.Cover = (Bitmap)Image.FromStream(ms);
			}
			catch (WebException fileDownloadException)
			{
				// A 404 response still carries an image body, which is decoded as the cover. Any
				// other web failure falls back to the logo resource.
				if (fileDownloadException.Status == WebExceptionStatus.ProtocolError &&
					((HttpWebResponse)fileDownloadException.Response).StatusCode == HttpStatusCode.NotFound)
					MetaInfo.Cover = (Bitmap)Image.FromStream(fileDownloadException.Response.GetResponseStream());
				else
					MetaInfo.Cover = (Bitmap)TelvitorResources.Logo_No_Border;
			}
		}

		public void GetQualities()
		{
			// Parsing runs on a background thread so the UI is not blocked. Results arrive through
			// the events subscribed in the constructor.
			new Thread(getQualities) { IsBackground = true }.Start();
		}

		private void getQualities()
		{
			Item.GetQualities();
		}

		#endregion YouTubeListviewItem

		#region MenuStrip

		/// <summary>
		/// Builds a new strip on each call. The base constructor calls it, and the constructor here
		/// calls it again so the Convert check mirrors the current Convert value.
		/// </summary>
		public override void SetMenuStrip()
		{
			ContextMenuStrip strip = new ContextMenuStrip();

			ToolStripMenuItem copyURLItem = new ToolStripMenuItem("Copy URL");
			copyURLItem.Click += new EventHandler(copyURLItem_Click);
			strip.Items.Add(copyURLItem);


			ToolStripMenuItem chooseQualityitem = new ToolStripMenuItem("Choose quality");
			chooseQualityitem.Click += new EventHandler(chooseQualityItem_Click);
			strip.Items.Add(chooseQualityitem);

			ToolStripMenuItem metaInfoitem = new ToolStripMenuItem("Edit meta info");
			metaInfoitem.Click += new EventHandler(metaInfoItem_Click);
			strip.Items.Add(metaInfoitem);

			strip.Items.Add(new ToolStripSeparator());

			ToolStripMenuItem startItem = new ToolStripMenuItem("Start recording");
			startItem.Click += new EventHandler(startItem_Click);
			strip.Items.Add(startItem);

			ToolStripMenuItem stopItem = new ToolStripMenuItem("Stop recording");
			stopItem.Click += new EventHandler(stopItem_Click);
			strip.Items.Add(stopItem);

			ToolStripMenuItem cancelItem = new ToolStripMenuItem("Cancel recording");
			cancelItem.Click += new EventHandler(cancelItem_Click);
			strip.Items.Add(cancelItem);

			ToolStripMenuItem convertItem = new ToolStripMenuItem("Convert");
			convertItem.Click += new EventHandler(convertItem_Click);
			convertItem.Checked = this.Convert;
			convertItem.CheckOnClick = true;
			strip.Items.Add(convertItem);

			ToolStripMenuItem deleteItem = new ToolStripMenuItem("Remove");
			deleteItem.Click += new EventHandler(deleteItem_Click);
			strip.Items.Add(deleteItem);

			this.ContextMenuStrip = strip;
		}

		private void stopItem_Click(object sender, EventArgs e)
		{
			// Keeps what was recorded and converts it, unlike Cancel, which deletes it.
			StopRecording();
		}

		private void startItem_Click(object sender, EventArgs e)
		{
			// Only acts when the list sits on the main form, since the parent is cast to frmMain.
			if (Owner != null && Owner.Parent != null)
			{
				frmMain parent = (frmMain)this.Owner.Parent;

				// Removed first, so that repeated Start clicks subscribe the main form once.
				DownloadCompleted -= parent.item_DownloadCompletedSingle;
				DownloadCompleted += parent.item_DownloadCompletedSingle;
				Download();
			}
		}

		private void convertItem_Click(object sender, EventArgs e)
		{
			// CheckOnClick toggles Checked before Click runs, so this reads the new state.
			Convert = ((ToolStripMenuItem)sender).Checked;
		}

		private void metaInfoItem_Click(object sender, EventArgs e)
		{
			// Editing is blocked during recording and conversion, because Complete reads MetaInfo
			// for tagging.
			if (!Downloading && !Converting)
			{
				frmMetaInfo frmMetaInfo = new frmMetaInfo();
				if (frmMetaInfo.ShowDialog(this, this.MetaInfo) == DialogResult.OK)
				{
					this.MetaInfo = frmMetaInfo.MetaInfo;
					this.Invalidate();
				}
			}
		}

		private void copyURLItem_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(Item.WatchLink);
		}

		private void chooseQualityItem_Click(object sender, EventArgs e)
		{
			// A quality can only be picked once qualities are parsed and the item is idle.
			// Download builds a fresh stream handler from the chosen index.
			if (Item.HasQualities)
			{
				if (!Downloading && !Converting)
				{
					frmQualities qualitiesForm = new frmQualities();
					if (qualitiesForm.ShowDialog(this, Item.Qualities, SelectedQuality) == DialogResult.OK)
					{
						this.SelectedQuality = qualitiesForm.SelectedVideoQuality;
					}
				} else
					MessageBox.Show("You can't change the quality when downloading", "In progress",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				MessageBox.Show("Qualities are still being loaded, please wait", "No qualities",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void deleteItem_Click(object sender, EventArgs e)
		{
			Owner.Items.Remove(this);
		}

		private void cancelItem_Click(object sender, EventArgs e)
		{
			// Stop cancels the client while isRecording is still true, so the completion handler
			// deletes the partial file.
			Stop();
		}

		#endregion MenuStrip

		#region Event handles

		/// <summary>
		/// The layout is fixed in pixels. The shadow is 162x99 at the origin and the cover 144x81
		/// at (9,9). The background panel starts at x 162 with 9-pixel margins.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			SolidBrush brush = null;

			#region Draw BG
			if (Selected)
			{
				if (IsHot)
					brush = new SolidBrush(Color.FromArgb(70, 60, 50));
				else
					brush = new SolidBrush(Color.FromArgb(80, 70, 60));
			}
			else
			{
				if (IsHot)
					brush = new SolidBrush(Color.FromArgb(110, 100, 90));
				else
					brush = new SolidBrush(Color.FromArgb(120, 110, 100));
			}

			// Example: with Width 600 and Height 99, the panel is 600-171 = 429 wide and 81 high,
			// which lines up with the cover.
			e.Graphics.FillRectangle(brush, new Rectangle(162, 9, Width - 18 - 9 - 144, Height - 18));
			#endregion Draw BG

			#region Draw image
			// A null cover leaves that area empty. MetaInfo itself must be non-null here.
			if (MetaInfo.Cover != null)
			{
				e.Graphics.DrawImage(TelvitorResources.YouTube_Image_Shadow, new Rectangle(0, 0, 162, 99));
				e.Graphics.DrawImage(MetaInfo.Cover, new Rectangle(9, 9, 144, 81));
			}
			#endregion Draw image

			#region Draw texts
			StringFormat format = new StringFormat();
			format.Trimming = StringTrimming.EllipsisWord;

			StringFormat centered_format = new StringFormat();
			centered_format.Alignment = StringAlignment.Center;
			centered_format.LineAlignment = StringAlignment.Center;

			SolidBrush error_brush = new SolidBrush(Color.FromArgb(210, 0, 30));
			SolidBrush title_brush = new SolidBrush(Color.FromArgb(245, 245, 245));
			SolidBrush artist_brush = new SolidBrush(Color.FromArgb(0, 200, 20));
			Font title_font = new Font(Font.FontFamily, 16.0f, FontStyle.Bold);
			Font artist_font = new Font(Font.FontFamily, 14.0f, FontStyle.Regular);

			// The title gets one line when a bottom status line is drawn (an error, a finished
			// recording, or stats while busy). Otherwise it gets two lines.
			SizeF title_size = e.Graphics.MeasureString(MetaInfo.Title,
				title_font,
				new SizeF(Width - 18 - 9 - 144 - 6, IsError ||
					Downloaded || ((Downloading || Converting) && TelvitorSettings.ShowDownloadStats) ?
						title_font.Height + 2 : 2 * title_font.Height + 4),
				format);
			// The artist line is drawn directly below however tall the measured title turned out.
			SizeF artist_size = e.Graphics.MeasureString(MetaInfo.Artist,
				artist_font,
				new SizeF(Width - 18 - 9 - 144 - 6, artist_font.Height + 2),
				format);

			e.Graphics.DrawString(MetaInfo.Title, title_font, title_brush,
 				new RectangleF(165, 12, title_size.Width, title_size.Height), format);
			e.Graphics.DrawString(MetaInfo.Artist, artist_font, title_brush,
				new RectangleF(166, 12 + title_size.Height, artist_size.Width, artist_size.Height), format);

			// The bottom-right status line shows the error first. Otherwise it shows progress text
			// while busy, but only when stats are enabled, or "Recording finished".
			if (IsError)
			{
				Font error_font = new Font(Font.FontFamily, 14.0f, FontStyle.Regular);
				SizeF error_size = e.Graphics.MeasureString(Error,
					error_font,
					new SizeF(Width - 18 - 9 - 144 - 6, error_font.Height + 2),
					format);
				e.Graphics.DrawString(Error, error_font, error_brush,
					new RectangleF(Width - 9 - 3 - error_size.Width, Height - 9 - 3 - error_size.Height,
								error_size.Width, error_size.Height),
					format);
				error_font.Dispose();
			}
			else 
			{
				if (Downloading || Converting)
				{
					if (TelvitorSettings.ShowDownloadStats)
					{
						string status = "";
						if (Converting)
							status = "Converting";
						else
							status = "Recording " + Functions.SizeToString((long)bytesReceived);

						Font converting_font = new Font(Font.FontFamily, 12.0f, FontStyle.Regular);
						SizeF converting_size = e.Graphics.MeasureString(status,
							converting_font,
							new SizeF(Width - 18 - 9 - 144 - 6, converting_font.Height + 2),
							format);
						e.Graphics.DrawString(status, converting_font, title_brush,
							new RectangleF(Width - 9 - 3 - converting_size.Width, Height - 9 - 3 - converting_size.Height,
								converting_size.Width, converting_size.Height),
							format);
						converting_font.Dispose();
					}
				}
				else if (Downloaded && !Downloading && !Converting)
				{
					string downloaded_text = "Recording finished";
					Font downloaded_font = new Font(Font.FontFamily, 12.0f, FontStyle.Regular);
					SizeF downloaded_size = e.Graphics.MeasureString(downloaded_text,
						downloaded_font,
						new SizeF(Width - 18 - 9 - 144 - 6, downloaded_font.Height + 2),
						format);
					e.Graphics.DrawString(downloaded_text, downloaded_font, artist_brush,
						new RectangleF(Width - 9 - 3 - downloaded_size.Width, Height - 9 - 3 - downloaded_size.Height,
							downloaded_size.Width, downloaded_size.Height),
						format);
					downloaded_font.Dispose();
				}
			}
			#endregion Draw texts

			#region MetaInfo
			// The cover overlay has an order of precedence. The hover label shows while idle, then
			// the convert ring or recording spinner while busy, and otherwise the small loader
			// while qualities load.
			SolidBrush hover_brush = new SolidBrush(Color.FromArgb(150, Color.Black));
			if (drawMetaInfo && !Downloading && !Converting)
			{
				string text = "Edit Meta Info";
				Font font = new Font(Font.FontFamily, 18.25f);
				SizeF size = e.Graphics.MeasureString(text, font, new SizeF(144, 81));
				RectangleF r = new Rectangle(9, 9, 144, 81);
				e.Graphics.FillRectangle(hover_brush, r);
				e.Graphics.DrawString(text, font, title_brush, r, centered_format);
				font.Dispose();
			}
			#endregion
			#region Percentage

			#region Downloading/Converting circle
			else if (Downloading || Converting)
			{
				if (Converting)
				{

					// Under the path's default alternate fill, the circle inside the rectangle is
					// left unfilled. The grey shade therefore dims only the cover around the
					// circle.
					GraphicsPath greycircle = new GraphicsPath();
					greycircle.AddEllipse(new Rectangle(50, 13, 73, 73));
					greycircle.AddRectangle(new Rectangle(9, 9, 144, 81));
					e.Graphics.FillPath(new SolidBrush(Color.FromArgb(100, 80, 80, 80)), greycircle);

					// Two nested ellipses in one path fill just the ring between radii 36.5 and
					// 32.5.
					GraphicsPath whitecircle = new GraphicsPath();
					whitecircle.AddEllipse(new Rectangle(50, 13, 73, 73));
					whitecircle.AddEllipse(new Rectangle(54, 17, 65, 65));
					e.Graphics.FillPath(new SolidBrush(Color.FromArgb(100, 140, 140, 140)), whitecircle);

					e.Graphics.FillEllipse(new SolidBrush(Color.FromArgb(100, 80, 80, 80)), new Rectangle(54, 17, 65, 65));

					LinearGradientBrush p = new LinearGradientBrush(this.ClientRectangle,
						Color.FromArgb(250, 150, 0), Color.FromArgb(200, 100, 50), 90.0f);
					// The sweep starts at 270 degrees, the top, and runs clockwise. Example:
					// Percentage 25 gives a 90-degree quarter.
					e.Graphics.FillPie(p, new Rectangle(54, 17, 65, 65), 270, 360 * Percentage / 100);

					StringFormat percentage_format = new StringFormat();
					percentage_format.Alignment = StringAlignment.Center;
					percentage_format.LineAlignment = StringAlignment.Center;
					Font font = new Font(Font.FontFamily, 13.25f, FontStyle.Bold);
					// The dark copy is offset by one pixel and works as a drop shadow under the
					// white text.
					e.Graphics.DrawString(Percentage + "%", font, new SolidBrush(Color.FromArgb(50, 50, 50)), new Rectangle(16, 10, 144, 81), percentage_format);
					e.Graphics.DrawString(Percentage + "%", font, title_brush, new Rectangle(15, 9, 144, 81), percentage_format);

					p.Dispose();
					font.Dispose();
					percentage_format.Dispose();
					whitecircle.Dispose();
					greycircle.Dispose();
				}
				else
				{
					// During recording, the first paint only registers the animation, and later
					// paints draw the current frame inside the spinner area.
					bool lockTaken = false;
					try
					{
						Monitor.Enter(animatedLoader, ref lockTaken);

						if (!animating)
						{
							ImageAnimator.Animate(animatedLoader, OnFrameChanged);
							animating = true;
						}
						else
						{
							ImageAnimator.UpdateFrames();
							e.Graphics.DrawImage(animatedLoader, new RectangleF(54, 17, 65, 65));
						}
					}
					finally
					{
						if (lockTaken)
						{
							Monitor.Exit(animatedLoader);
						}
					}
				}
			}
			#endregion Downloading/Converting circle

			#region Loading animation
			else
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(animatedLoader, ref lockTaken);

					// While qualities load, a 23x23 dark box sits at the cover's bottom-left, at
					// (9, 67). The 17-pixel loader is drawn inside it at (12, 70).
					if (!IsError && !Item.HasQualities && !animating)
					{
						ImageAnimator.Animate(animatedLoader, OnFrameChanged);
						animating = true;
					}
					else if (!IsError && !Item.HasQualities && animating)
					{
						ImageAnimator.UpdateFrames();
						int size = 17;
						RectangleF rect = new RectangleF(new PointF(9, 84 - size),
										new SizeF(size + 6, size + 6));
						e.Graphics.FillRectangle(hover_brush, rect);
						e.Graphics.DrawImage(animatedLoader, new RectangleF(12, rect.Y + 3, size, size));
					}
					else
					{
						// With an error or parsed qualities, the flag is cleared, so a later
						// loading phase registers the animation again.
						animating = false;
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(animatedLoader);
					}
				}
			}
			#endregion Loading animation

			#endregion Percentage

			// Runs after the custom drawing, so anything the base draws lands on top.
			base.OnPaint(e);

			// clean up
			brush.Dispose();
			format.Dispose();
			centered_format.Dispose();
			title_font.Dispose();
			artist_font.Dispose();
			error_brush.Dispose();
			title_brush.Dispose();
			artist_brush.Dispose();
			hover_brush.Dispose();
		}

		private void OnFrameChanged(Object sender, EventArgs e)
		{
			// Each new frame repaints the item so the spinner advances.
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The hit area is the drawn overlay, 9..153 and 9..90.
			if (e.X >= 9 && e.X <= 153
				&& e.Y >= 9 && e.Y <= 90)
			{
				// The state flips only when the pointer crosses the cover edge, so moving inside
				// the area causes no repaints. Update paints at once.
				if (!drawMetaInfo)
				{
					Cursor = Cursors.Hand;
					drawMetaInfo = true;
					Invalidate();
					Update();
				}
			}
			else
			{
				if (drawMetaInfo)
				{
					Cursor = Cursors.Default;
					drawMetaInfo = false;
					Invalidate();
					Update();
				}
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (drawMetaInfo)
			{
				Cursor = Cursors.Default;
				drawMetaInfo = false;
				Invalidate();
				Update();
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			// A click on the cover opens the same editor as the menu, with the same idle
			// condition.
			if (!Downloading && !Converting
				&& e.X >= 9 && e.X <= 153
				&& e.Y >= 9 && e.Y <= 90)
			{
				frmMetaInfo frmMetaInfo = new frmMetaInfo();
				if (frmMetaInfo.ShowDialog(this, this.MetaInfo) == DialogResult.OK)
				{
					this.MetaInfo = frmMetaInfo.MetaInfo;
					this.Invalidate();
				}
			}
		}

		#endregion Event handles

		#region Download

		public override void Download()
		{

			// Requires parsed qualities, so SelectedQuality is set before recording starts.
			if (Item.HasQualities && !IsError && !Downloading)
			{
				// Downloading is set before the Cancel return below, so SetError there clears it
				// again and raises completion for a skipped duplicate.
				Downloading = true;
				// A fresh client per recording. Its completion handler chains each following part.
				WC = HttpProvider.GetClient();
				WC.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WC_DownloadProgressChanged);
				WC.DownloadDataCompleted += new DownloadDataCompletedEventHandler(WC_DownloadDataCompleted);

				#region Duplicate check
				string saveas = Filename;
				// A name counts as taken if either the raw container file or the output (the
				// converted file, else the .mp4) exists. This stops either file from being overwritten.
				if (File.Exists(TelvitorSettings.SavePath + "\\" + saveas + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container)) ||
					File.Exists(TelvitorSettings.SavePath + "\\" + saveas + "." + (Convert ? ConversionTypes.ToString(ConversionFormat) : "mp4")))
				{
					// Example: with "Song" taken, KeepBoth tries "Song_1", then "Song_2" and so
					// on, until neither the container file nor the output file exists.
					if (TelvitorSettings.DuplicateMode == DuplicateMode.KeepBoth)
					{
						int i = 1;
						while (File.Exists(TelvitorSettings.SavePath + "\\" + saveas + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container)) ||
							   File.Exists(TelvitorSettings.SavePath + "\\" + saveas + "." + (Convert ? ConversionTypes.ToString(ConversionFormat) : "mp4")))
						{
							saveas = Filename + "_" + i;
							i++;
						}
					}
					else if (TelvitorSettings.DuplicateMode == DuplicateMode.Cancel)
					{
						SetError("File already exists");
						return;
					}
				}
				#endregion Duplicate check

				// DeleteExisting, StartConversion, Complete and GetFilePath all build their paths
				// from this name.
				RealFilename = saveas;

				isRecording = true;
				bytesReceived = 0;
				previousBytesReceived = 0;
				// Create mode replaces any file already at this path. The duplicate check
				// above decides whether that path can exist.
				fileStream = new FileStream(TelvitorSettings.SavePath + "\\" + saveas + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container), FileMode.Create, FileAccess.Write);
				// Each recording starts at the parts the playlist lists now. A handler that recorded
				// before has no new part once the broadcast has ended.
				streamHandler = new YouTubeStreamHandler(Item.Qualities[SelectedQuality]);

				// The first request is started off the calling thread. Every later part is
				// requested from WC_DownloadDataCompleted.
				Thread t = new Thread(StartDownload);
				t.IsBackground = true;
				t.Start();
			}
		}

		private void StartDownload()
		{
			WC.DownloadDataAsync(new Uri(streamHandler.GetNext()));
		}

		private void WC_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		{
			// CancelAsync comes from two places. Stop and Cancel leave isRecording true, so the
			// partial file is deleted. StopRecording clears isRecording first, so what was
			// recorded is kept and converted. A Stop while no part was loading (CancelAsync
			// then does nothing) is taken up when the next part arrives, or below when the
			// broadcast ends first.
			if (e.Cancelled || IsManuallyStopped)
			{
				if (isRecording)
					CancelRecording();
				else {
					fileStream.Close();
					Percentage = 100;
					Downloaded = true;
					StartConversion();
				}
			}
			else if (e.Error != null)
			{
				Reporter.Log(e.Error);
				Reporter.Report(e.Error);
				SetError("Error while recording: " + e.Error.Message);
				isRecording = false;
				Downloading = false;
				fileStream.Close();
				RaiseDownloadCompleted();
			}
			else
			{
				if (isRecording)
				{
					try
					{
						// A failed write ends the recording as a cancel does, so the partial file
						// gets deleted, and shows the write error.
						fileStream.Write(e.Result, 0, e.Result.Length);
					}
					catch (Exception ex)
					{
						Reporter.Log(ex);
						Reporter.Report(ex);
						CancelRecording();
						SetError("Error while recording: " + ex.Message);
						return;
					}

					// The next part's progress events count from zero again, so per-part deltas
					// stay correct.
					previousBytesReceived = 0;

					string url;
					bool isOnline = true;
					// An empty URL means no new part is listed yet. While the broadcast is online,
					// the handler is polled every 5 seconds. IsOnline is only asked again when
					// GetNext is still empty, so a found URL leaves isOnline true.
					if((url = streamHandler.GetNext()) == string.Empty)
					{
						//if no new url, check if youtube is still broadcasting new streams
						isOnline = YouTubeStreamHandler.IsOnline(Item);

						//YouTube is still broadcasting new streams, so start to check
						if (isOnline)
						{
							do
							{
								//wait 5 seconds
								Thread.Sleep(5000);
							}
							while ((url = streamHandler.GetNext()) == string.Empty && (isOnline = YouTubeStreamHandler.IsOnline(Item)));
						}
					}

					//if youtube is still online, start download next part
					if (isOnline && isRecording)
						WC.DownloadDataAsync(new Uri(url));
					// A Cancel given while waiting for the next part
					else if (isRecording && IsManuallyStopped)
						CancelRecording();
					//YouTube is not online anymore, so end the download
					else
					{
						fileStream.Close();
						Percentage = 100;
						Downloaded = true;
						isRecording = false;
						StartConversion();
					}
				}
				else
				{
					fileStream.Close();
					Percentage = 100;
					Downloaded = true;
					isRecording = false;
					StartConversion();
				}

			}
		}

		/// <summary>
		/// The stream is closed before DeleteExisting so the file is no longer held open when it is
		/// removed. Completion is raised last, after the flags are cleared.
		/// </summary>
		private void CancelRecording()
		{
			SetError("Record cancelled");
			Downloading = false;
			isRecording = false;

			fileStream.Close();

			DeleteExisting();

			RaiseDownloadCompleted();
		}

		/// <summary>
		/// e.BytesReceived counts from the start of the current part. Example: previous 40000 and
		/// now 65536 adds 25536 to the total. A repaint is queued through BeginInvoke only when the
		/// count grew.
		/// </summary>
		private void WC_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			bytesReceived += e.BytesReceived - previousBytesReceived;

			if (previousBytesReceived < e.BytesReceived)
				BeginInvoke(new MethodInvoker(Invalidate));

			previousBytesReceived = e.BytesReceived;
		}


		/// <summary>
		/// While recording, this only cancels the client and the completion handler does the
		/// cleanup. While converting, the converter is cancelled, the raw container file is deleted
		/// and completion is raised here.
		/// </summary>
		public override void Stop()
		{
			base.Stop();

			if (Downloading)
				WC.CancelAsync();
			else if (Converting)
			{
				ffmpegConverter.Cancel();
				DeleteExisting();
				SetError("Recording cancelled");
				Downloading = false;
				Converting = false;
				RaiseDownloadCompleted();
			}
		}

		public void StopRecording()
		{
			// The flag is cleared before cancelling, so the completion handler keeps and converts
			// the file. It does nothing when not recording.
			if (isRecording)
			{
				isRecording = false;
				WC.CancelAsync();
			}
		}

		/// <summary>
		/// Only the raw container file under RealFilename is removed, never the converted output.
		/// </summary>
		private void DeleteExisting()
		{

			// Remove the unfinished download
			if (File.Exists(TelvitorSettings.SavePath + "\\" + this.RealFilename + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container)))
				FileUtils.Delete(TelvitorSettings.SavePath + "\\" + this.RealFilename + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container));
		}

		/// <summary>
		/// add meta info and call DownloadCompleted-event
		/// </summary>
		private void Complete()
		{
			// Tags are written only to .mp4 output or to output converted to mp4, eac3 or ac3.
			// Other formats raise completion untagged.
			if (!Convert ||
			   (Convert &&
				(ConversionFormat == ConversionType.mp4 ||
				 Convert && ConversionFormat == ConversionType.eac3 ||
				 Convert && ConversionFormat == ConversionType.ac3)))
			{
				string path = TelvitorSettings.SavePath + "\\" + RealFilename + ".mp4";
				if (Convert)
					path = TelvitorSettings.SavePath + "\\" + RealFilename + "." + ConversionTypes.ToString(ConversionFormat);

				if (TelvitorSettings.SaveMetaData)
				{
					using (TagLib.File file = TagLib.File.Create(path))
					{
						byte[] data = Functions.ImageToByteArray(MetaInfo.Cover);
						file.Tag.Pictures = new TagLib.IPicture[] { new Picture(new ByteVector(data, data.Length)) };
						file.Tag.Title = MetaInfo.Title;
						file.Tag.Performers = new string[] { MetaInfo.Artist };
						file.Tag.AlbumArtists = new string[] { MetaInfo.Artist };
						file.Tag.Album = MetaInfo.Album;

						if (TelvitorSettings.DescriptionAsLyrics)
							file.Tag.Lyrics = Item.Description;

						file.Tag.Comment = MetaInfo.Comment;
						file.Tag.Genres = new string[] { MetaInfo.Genre };
						file.Tag.Disc = (uint)MetaInfo.Disc;
						file.Tag.DiscCount = (uint)MetaInfo.DiscCount;
						file.Tag.Track = (uint)MetaInfo.Track;
						file.Tag.TrackCount = (uint)MetaInfo.TrackCount;
						// This sets the ID3v2 language for all TagLib tags in the process, not
						// just this file.
						TagLib.Id3v2.Tag.Language = "eng";
						file.Tag.Comment = MetaInfo.Comment;


						// A failed save shows an error, but completion is still raised.
						try
						{
							file.Save();
						}
						catch { SetError("ID3 library failed"); }

						RaiseDownloadCompleted();
					}
				}
				else
				{
					RaiseDownloadCompleted();
				}
			}
			else
			{
				RaiseDownloadCompleted();
			}
		}

		public override string GetFilePath()
		{
			// Downloaded is set when recording ends, before conversion finishes, so the path can
			// name a file that is still being written.
			if (Downloaded)
			{
				if (Convert)
					return TelvitorSettings.SavePath + "\\" + RealFilename + "." + ConversionTypes.ToString(ConversionFormat);
				else
					return TelvitorSettings.SavePath + "\\" + RealFilename + ".mp4";
			}

			return string.Empty;
		}

		protected override void StartConversion()
		{
			// The converter runs in both cases. Without Convert, the container file is turned into
			// the .mp4 that GetFilePath and Complete expect.
			if (Convert)
			{
				ffmpegConverter = new FFMPEGConverter(TelvitorSettings.SavePath + "\\" + RealFilename + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container),
													  TelvitorSettings.SavePath + "\\" + RealFilename + "." + ConversionTypes.ToString(ConversionFormat),
													  ConversionFormat,
													  (AudioBitrate)TelvitorSettings.AudioBitrate);
			}
			else
			{
				ffmpegConverter = new FFMPEGConverter(TelvitorSettings.SavePath + "\\" + RealFilename + "." + DownloadTypes.ToString(Item.Qualities[SelectedQuality].Container),
													  TelvitorSettings.SavePath + "\\" + RealFilename + ".mp4",
													  ConversionType.mp4,
													  (AudioBitrate)TelvitorSettings.AudioBitrate);
			}

			ffmpegConverter.StatusChanged += converter_StatusChanged;
			ffmpegConverter.ProgressChanged += converter_ProgressChanged;

			ffmpegConverter.Convert();
		}

		void converter_ProgressChanged(object sender, FFMPEGProgressChangedEventArgs e)
		{
			// The first progress event switches the item from recording to converting, which makes
			// OnPaint draw the ring.
			if (!Converting)
			{
				Converting = true;
				Downloading = false;
			}

			Percentage = e.Percentage;
		}

		void converter_StatusChanged(object sender, FFMPEGStatusChangedEventArgs e)
		{
			// On success the raw container file is deleted and Complete tags the output. Any other
			// status besides Running is treated as failure, which keeps the container file and
			// raises completion.
			if (e.ExceptionCode == FFMPEGStatusCode.Done)
			{
				Converting = false;
				DeleteExisting();
				Complete();
			}
			else if (e.ExceptionCode == FFMPEGStatusCode.Running)
			{
				if (!Converting)
				{
					Converting = true;
					Downloading = false;
				}
			}
			else 
			{
				Converting = false;
				SetError(e.Message);
				RaiseDownloadCompleted();
			}
		}

		#endregion Download
	}
}
