/*
 * Edits the value of one property row in the account form's list and writes it back into that
 * row's second column on Save. Load picks the editor from the attribute: a password is read from
 * the owning frmServiceConfig's password field, an attribute whose service definition lists
 * options gets the drop-down, and any other gets the text box. Save makes the same three-way
 * choice, taking a filled drop-down as the sign of the option case, so the two handlers must stay
 * in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Client_GUI
{
	/// <summary>
	/// Edits one row of an account's property list. The caller sets sAttribute, sServiceDefFile,
	/// PropertyList, PropertyIndex and Owner (the frmServiceConfig) before showing it.
	/// </summary>
	public class frmServiceConfigUpdate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAttribute;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ComboBox cboValue;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;

		public string sAttribute;
		public string sServiceDefFile;
		public System.Windows.Forms.ListView PropertyList;
		public int PropertyIndex;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmServiceConfigUpdate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAttribute = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.cboValue = new System.Windows.Forms.ComboBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblAttribute.Location = new System.Drawing.Point(8, 8);
			this.lblAttribute.Name = "lblAttribute";
			this.lblAttribute.Size = new System.Drawing.Size(264, 16);
			this.lblAttribute.TabIndex = 0;
			this.txtValue.Location = new System.Drawing.Point(8, 32);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(264, 20);
			this.txtValue.TabIndex = 1;
			this.txtValue.Text = "";
			this.cboValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboValue.Location = new System.Drawing.Point(8, 32);
			this.cboValue.Name = "cboValue";
			this.cboValue.Size = new System.Drawing.Size(264, 21);
			this.cboValue.TabIndex = 2;
			this.cboValue.Visible = false;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(116, 64);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(196, 64);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 96);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.btnSave,
																		  this.cboValue,
																		  this.txtValue,
																		  this.lblAttribute});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmServiceConfigUpdate";
			this.Text = "Property";
			this.Load += new System.EventHandler(this.frmServiceConfigUpdate_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A password gets a masked box, an attribute with options a drop-down with the stored
		/// option (or the default one) chosen, anything else a text box.
		/// </summary>
		private void frmServiceConfigUpdate_Load(object sender, System.EventArgs e)
		{
			// The current value is read before the branches, but the password branch does not use
			// it.
			string sValue = PropertyList.Items[PropertyIndex].SubItems[1].Text;
			lblAttribute.Text = sAttribute;

			if (sAttribute.ToLower() == "password")
			{
				txtValue.PasswordChar = '*';
				txtValue.Text = ((frmServiceConfig)this.Owner).password;
				return;
			}

			syrerio.ServiceDefinition oDef = new syrerio.ServiceDefinition(sServiceDefFile);
			oDef.Load();
			syrerio._ServiceDefAttribute oAttribute = oDef.ServiceAttributes.Find(sAttribute);
			if (oAttribute != null && oAttribute.Options.Count > 0)
			{
				for (int i = 0; i < oAttribute.Options.Count; i++)
				{
					cboValue.Items.Add(oAttribute.Options[i]);
					// An empty stored value falls back to the option flagged as default. If no
					// option matches either way, nothing is selected.
					if (oAttribute.Options[i].Name == sValue || (sValue.Length == 0 && oAttribute.Options[i].IsDefault))
					{
						cboValue.SelectedIndex = i;
					}
				}
				cboValue.Visible = true;
				txtValue.Visible = false;
			}
			else
			{
				txtValue.Text = sValue;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			ListViewItem oItem = PropertyList.Items[PropertyIndex];
			if (sAttribute.ToLower() == "password")
			{
				// The list only shows the placeholder; frmServiceConfig saves its password field.
				((frmServiceConfig)this.Owner).password = txtValue.Text;
				oItem.SubItems[1].Text = "{Encrypted}";
			}
			else if (cboValue.Items.Count > 0)
			{
				// With no option selected, the row keeps its old value.
				if (cboValue.SelectedItem != null)
				{
					// The row stores the option's Name, which can differ from the text the
					// drop-down shows: the tests store "ON" while the box reads "On".
					oItem.SubItems[1].Text = ((syrerio._ServiceDefOption)cboValue.SelectedItem).Name;
				}
			}
			else
			{
				oItem.SubItems[1].Text = txtValue.Text;
			}
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
