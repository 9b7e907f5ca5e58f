/*
 * Shows an exception in a resizable dialog with a message label, a source label and a read-only
 * details box. Each constructor first calls Initialize to create the controls and set localized
 * captions, then overwrites the labels with data from the exception. For an MxException,
 * FormatException builds the details text in three parts: a header naming the error reason, a
 * section chosen by that reason, and then the exception's full ToString output.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Autodesk.CVE.Data.Mx;
using Autodesk.Civil.Mx.Properties;


namespace Autodesk.Civil.Mx
{
	public class MxExceptionForm : Form
	{
		#region Constructors

		public MxExceptionForm(MxException ex)
		{
			// Initialize must run first, because the label and text box fields stay null until
			// InitializeComponent creates them.
			Initialize();
			FormatException(ex);
		}

		public MxExceptionForm(Exception ex)
		{
			Initialize();
			labelSource.Text = ex.Source;
			labelMessage.Text = ex.Message;
			// ToString includes the exception type, message and stack trace.
			rtbDetails.Text = ex.ToString();
		}

		#endregion

		#region Helper methods

		private void Initialize()
		{
			InitializeComponent();

			// string resources
			Text = Localizer.GetString("EUIFormCaption");
			labelSource.Text = Localizer.GetString("EUILabelSource");
			labelMessage.Text = Localizer.GetString("EUILabelMessage");
		}

		private void FormatException(MxException ex)
		{
			// The source label shows the error reason's enum name, not the exception's Source.
			labelSource.Text = ex.ErrorReason.ToString();
			labelMessage.Text = ex.Message;

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("--- {0} Exception ---\n\n", ex.ErrorReason);

			// OperationCancelled, OperationProgress and any unlisted reason add nothing between
			// the header and the exception data section.
			switch (ex.ErrorReason)
			{
				case MxErrorReason.ModelReader:
					FormatExceptionReader(ref sb);
					break;
				case MxErrorReason.DataModel:
					FormatExceptionModel(ref ex, ref sb);
					break;
				case MxErrorReason.DataElement:
					FormatExceptionElement(ref ex, ref sb);
					break;
				case MxErrorReason.OperationCancelled:
					// no info
                    break;
				case MxErrorReason.OperationProgress:
					// no info
                    break;
			}

			sb.Append("\n--- Exception Data ---\n\n");
			sb.Append(ex.ToString());
			rtbDetails.Text = sb.ToString();
		}

		private static void FormatExceptionReader(ref StringBuilder sb)
		{
			sb.Append(Localizer.GetString("EUICheckInnerException") + "\n");
		}

		private static void FormatExceptionModel(ref MxException ex, ref StringBuilder sb)
		{
			// If Model is null, this section stays empty.
			if (ex.Model != null)
			{
				// The localized string acts as the format pattern, so the name only appears where
				// that string has a {0} placeholder.
				sb.AppendFormat(Localizer.GetString("EUIModelName") + "\n", ex.Model.Name);
				sb.AppendFormat("IV : {0}\n", ex.Model.IsValid);
				sb.AppendFormat("EC : {0}\n", ex.Model.ErrorCondition);
				sb.AppendFormat("ST : {0}\n", ex.Model.Status);

				sb.AppendFormat("SC : {0}\n", ex.Model.ElementCount);
				sb.AppendFormat("IS : {0}\n", ex.Model.InvalidElementCount);
				sb.AppendFormat("US : {0}\n", ex.Model.UnsupportedElementCount);
				sb.AppendFormat("VS : {0}\n", ex.Model.ValidSupportedElementCount);
			}
		}

		private static void FormatExceptionElement(ref MxException ex, ref StringBuilder sb)
		{
			if (ex.Element != null)
			{
				sb.AppendFormat(Localizer.GetString("EUIElementName") + "\n", ex.Element.Name);
				sb.AppendFormat("ET : {0}\n", ex.Element.ElementType);
				sb.AppendFormat("EC : {0}\n", ex.Element.ErrorCondition);
				sb.AppendFormat("IS : {0}\n", ex.Element.IsSupported);
				sb.AppendFormat("IV : {0}\n", ex.Element.IsValid);
				sb.AppendFormat("OF : {0}\n", ex.Element.DataOffset);
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose, not during finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region WindowsFormsDesigner


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelSource;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.PictureBox pictureError;
		private System.Windows.Forms.RichTextBox rtbDetails;

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MxExceptionForm));
			this.labelSource = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.pictureError = new System.Windows.Forms.PictureBox();
			this.rtbDetails = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureError)).BeginInit();
			this.SuspendLayout();
			// 
			// labelSource
			// 
			this.labelSource.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.labelSource.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.labelSource.BorderStyle = BorderStyle.Fixed3D;
			this.labelSource.Location = new System.Drawing.Point(66, 63);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(516, 22);
			this.labelSource.TabIndex = 1;
			this.labelSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMessage
			// 
			this.labelMessage.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.labelMessage.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.labelMessage.BorderStyle = BorderStyle.Fixed3D;
			this.labelMessage.Location = new System.Drawing.Point(66, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(516, 48);
			this.labelMessage.TabIndex = 2;
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureError
			// 
			this.pictureError.Image = Properties.Resources.Error_Form_Image;
			this.pictureError.Location = new System.Drawing.Point(12, 12);
			this.pictureError.Name = "pictureError";
			this.pictureError.Size = new System.Drawing.Size(48, 48);
			this.pictureError.TabIndex = 3;
			this.pictureError.TabStop = false;
			// 
			// rtbDetails
			// 
			this.rtbDetails.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
			this.rtbDetails.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.rtbDetails.Location = new System.Drawing.Point(12, 88);
			this.rtbDetails.Name = "rtbDetails";
			this.rtbDetails.ReadOnly = true;
			this.rtbDetails.Size = new System.Drawing.Size(570, 194);
			this.rtbDetails.TabIndex = 4;
			this.rtbDetails.Text = "";
			// 
			// MxExceptionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(592, 292);
			this.Controls.Add(this.rtbDetails);
			this.Controls.Add(this.pictureError);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.labelSource);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 250);
			this.Name = "MxExceptionForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Exception Details";
			((System.ComponentModel.ISupportInitialize)(this.pictureError)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
