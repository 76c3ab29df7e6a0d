namespace Dorveren.PropertyBagConfiguration.Tool
{
    partial class Dorveren10PropertyBagConfiguration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dorveren10PropertyBagConfiguration));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoShowAll = new System.Windows.Forms.RadioButton();
            this.rdoDorveren = new System.Windows.Forms.RadioButton();
            this.cmbSiteCollection = new System.Windows.Forms.ComboBox();
            this.cmbWebApplication = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnNewPropertySiteCollection = new System.Windows.Forms.Button();
            this.btnFetchSiteCollection = new System.Windows.Forms.Button();
            this.btnNewPropertywebApplication = new System.Windows.Forms.Button();
            this.btnFetchWebApplication = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnNewPropertyFarm = new System.Windows.Forms.Button();
            this.btnFetchFarm = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.gridView = new System.Windows.Forms.DataGridView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.txtPropertyValue = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPropertyName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoShowAll);
            this.groupBox1.Controls.Add(this.rdoDorveren);
            this.groupBox1.Controls.Add(this.cmbSiteCollection);
            this.groupBox1.Controls.Add(this.cmbWebApplication);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.btnNewPropertySiteCollection);
            this.groupBox1.Controls.Add(this.btnFetchSiteCollection);
            this.groupBox1.Controls.Add(this.btnNewPropertywebApplication);
            this.groupBox1.Controls.Add(this.btnFetchWebApplication);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnNewPropertyFarm);
            this.groupBox1.Controls.Add(this.btnFetchFarm);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1128, 148);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Property Bag Storage Level";
            // 
            // rdoShowAll
            // 
            this.rdoShowAll.AutoSize = true;
            this.rdoShowAll.Location = new System.Drawing.Point(287, 121);
            this.rdoShowAll.Name = "rdoShowAll";
            this.rdoShowAll.Size = new System.Drawing.Size(86, 17);
            this.rdoShowAll.TabIndex = 18;
            this.rdoShowAll.TabStop = true;
            this.rdoShowAll.Text = "All Properties";
            this.rdoShowAll.UseVisualStyleBackColor = true;
            // 
            // rdoDorveren
            // 
            this.rdoDorveren.AutoSize = true;
            this.rdoDorveren.Checked = true;
            this.rdoDorveren.Location = new System.Drawing.Point(166, 121);
            this.rdoDorveren.Name = "rdoDorveren";
            this.rdoDorveren.Size = new System.Drawing.Size(96, 17);
            this.rdoDorveren.TabIndex = 17;
            this.rdoDorveren.TabStop = true;
            this.rdoDorveren.Text = "Dorveren Properties";
            this.rdoDorveren.UseVisualStyleBackColor = true;
            // 
            // cmbSiteCollection
            // 
            this.cmbSiteCollection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSiteCollection.FormattingEnabled = true;
            this.cmbSiteCollection.Location = new System.Drawing.Point(166, 94);
            this.cmbSiteCollection.Name = "cmbSiteCollection";
            this.cmbSiteCollection.Size = new System.Drawing.Size(342, 21);
            this.cmbSiteCollection.TabIndex = 16;
            // 
            // cmbWebApplication
            // 
            this.cmbWebApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebApplication.FormattingEnabled = true;
            this.cmbWebApplication.Location = new System.Drawing.Point(166, 57);
            this.cmbWebApplication.Name = "cmbWebApplication";
            this.cmbWebApplication.Size = new System.Drawing.Size(342, 21);
            this.cmbWebApplication.TabIndex = 15;
            this.cmbWebApplication.SelectedIndexChanged += new System.EventHandler(this.cmbWebApplication_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(163, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "SPFarm.Local";
            // 
            // btnNewPropertySiteCollection
            // 
            this.btnNewPropertySiteCollection.BackColor = System.Drawing.Color.DimGray;
            this.btnNewPropertySiteCollection.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnNewPropertySiteCollection.Location = new System.Drawing.Point(652, 92);
            this.btnNewPropertySiteCollection.Name = "btnNewPropertySiteCollection";
            this.btnNewPropertySiteCollection.Size = new System.Drawing.Size(101, 23);
            this.btnNewPropertySiteCollection.TabIndex = 13;
            this.btnNewPropertySiteCollection.Text = "New Property";
            this.btnNewPropertySiteCollection.UseVisualStyleBackColor = false;
            this.btnNewPropertySiteCollection.Click += new System.EventHandler(this.btnNewPropertySiteCollection_Click);
            // 
            // btnFetchSiteCollection
            // 
            this.btnFetchSiteCollection.BackColor = System.Drawing.Color.DimGray;
            this.btnFetchSiteCollection.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnFetchSiteCollection.Location = new System.Drawing.Point(545, 92);
            this.btnFetchSiteCollection.Name = "btnFetchSiteCollection";
            this.btnFetchSiteCollection.Size = new System.Drawing.Size(101, 23);
            this.btnFetchSiteCollection.TabIndex = 12;
            this.btnFetchSiteCollection.Text = "Fetch";
            this.btnFetchSiteCollection.UseVisualStyleBackColor = false;
            this.btnFetchSiteCollection.Click += new System.EventHandler(this.btnFetchSiteCollection_Click);
            // 
            // btnNewPropertywebApplication
            // 
            this.btnNewPropertywebApplication.BackColor = System.Drawing.Color.DimGray;
            this.btnNewPropertywebApplication.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnNewPropertywebApplication.Location = new System.Drawing.Point(652, 60);
            this.btnNewPropertywebApplication.Name = "btnNewPropertywebApplication";
            this.btnNewPropertywebApplication.Size = new System.Drawing.Size(101, 23);
            this.btnNewPropertywebApplication.TabIndex = 11;
            this.btnNewPropertywebApplication.Text = "New Property";
            this.btnNewPropertywebApplication.UseVisualStyleBackColor = false;
            this.btnNewPropertywebApplication.Click += new System.EventHandler(this.btnNewPropertywebApplication_Click);
            // 
            // btnFetchWebApplication
            // 
            this.btnFetchWebApplication.BackColor = System.Drawing.Color.DimGray;
            this.btnFetchWebApplication.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnFetchWebApplication.Location = new System.Drawing.Point(545, 60);
            this.btnFetchWebApplication.Name = "btnFetchWebApplication";
            this.btnFetchWebApplication.Size = new System.Drawing.Size(101, 23);
            this.btnFetchWebApplication.TabIndex = 10;
            this.btnFetchWebApplication.Text = "Fetch";
            this.btnFetchWebApplication.UseVisualStyleBackColor = false;
            this.btnFetchWebApplication.Click += new System.EventHandler(this.btnFetchWebApplication_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(29, 97);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Site Collection";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Web Application";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Farm";
            // 
            // btnNewPropertyFarm
            // 
            this.btnNewPropertyFarm.BackColor = System.Drawing.Color.DimGray;
            this.btnNewPropertyFarm.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnNewPropertyFarm.Location = new System.Drawing.Point(652, 26);
            this.btnNewPropertyFarm.Name = "btnNewPropertyFarm";
            this.btnNewPropertyFarm.Size = new System.Drawing.Size(101, 23);
            this.btnNewPropertyFarm.TabIndex = 6;
            this.btnNewPropertyFarm.Text = "New Property";
            this.btnNewPropertyFarm.UseVisualStyleBackColor = false;
            this.btnNewPropertyFarm.Click += new System.EventHandler(this.btnNewPropertyFarm_Click);
            // 
            // btnFetchFarm
            // 
            this.btnFetchFarm.BackColor = System.Drawing.Color.DimGray;
            this.btnFetchFarm.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnFetchFarm.Location = new System.Drawing.Point(545, 26);
            this.btnFetchFarm.Name = "btnFetchFarm";
            this.btnFetchFarm.Size = new System.Drawing.Size(101, 23);
            this.btnFetchFarm.TabIndex = 5;
            this.btnFetchFarm.Text = "Fetch";
            this.btnFetchFarm.UseVisualStyleBackColor = false;
            this.btnFetchFarm.Click += new System.EventHandler(this.btnFetch_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnClear);
            this.groupBox2.Controls.Add(this.btnSearch);
            this.groupBox2.Controls.Add(this.txtFilter);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.gridView);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(0, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(786, 557);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Properties Configured";
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.DimGray;
            this.btnClear.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnClear.Location = new System.Drawing.Point(652, 17);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(101, 23);
            this.btnClear.TabIndex = 14;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.DimGray;
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(545, 17);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(101, 23);
            this.btnSearch.TabIndex = 13;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(166, 18);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(342, 20);
            this.txtFilter.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(29, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Property Name";
            // 
            // gridView
            // 
            this.gridView.AllowUserToAddRows = false;
            this.gridView.AllowUserToDeleteRows = false;
            this.gridView.AllowUserToOrderColumns = true;
            this.gridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.gridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridView.BackgroundColor = System.Drawing.SystemColors.WindowFrame;
            this.gridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridView.DefaultCellStyle = dataGridViewCellStyle6;
            this.gridView.EnableHeadersVisualStyles = false;
            this.gridView.GridColor = System.Drawing.Color.Black;
            this.gridView.Location = new System.Drawing.Point(3, 46);
            this.gridView.MultiSelect = false;
            this.gridView.Name = "gridView";
            this.gridView.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridView.RowHeadersVisible = false;
            this.gridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridView.Size = new System.Drawing.Size(780, 508);
            this.gridView.TabIndex = 1;
            this.gridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridView_CellContentDoubleClick);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(786, 148);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 557);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnDelete);
            this.groupBox3.Controls.Add(this.lblError);
            this.groupBox3.Controls.Add(this.btnCancel);
            this.groupBox3.Controls.Add(this.btnSubmit);
            this.groupBox3.Controls.Add(this.txtPropertyValue);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtPropertyName);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(789, 148);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(339, 557);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Add/Edit Property";
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.DimGray;
            this.btnDelete.Location = new System.Drawing.Point(22, 211);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 23);
            this.btnDelete.TabIndex = 13;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblError
            // 
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(19, 259);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(307, 23);
            this.lblError.TabIndex = 12;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.DimGray;
            this.btnCancel.Location = new System.Drawing.Point(230, 211);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "C&ancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.Color.DimGray;
            this.btnSubmit.Location = new System.Drawing.Point(130, 211);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(79, 23);
            this.btnSubmit.TabIndex = 10;
            this.btnSubmit.Text = "&Submit";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // txtPropertyValue
            // 
            this.txtPropertyValue.Location = new System.Drawing.Point(93, 122);
            this.txtPropertyValue.Multiline = true;
            this.txtPropertyValue.Name = "txtPropertyValue";
            this.txtPropertyValue.Size = new System.Drawing.Size(233, 73);
            this.txtPropertyValue.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Value";
            // 
            // txtPropertyName
            // 
            this.txtPropertyName.Enabled = false;
            this.txtPropertyName.Location = new System.Drawing.Point(93, 46);
            this.txtPropertyName.Multiline = true;
            this.txtPropertyName.Name = "txtPropertyName";
            this.txtPropertyName.Size = new System.Drawing.Size(233, 70);
            this.txtPropertyName.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Property Name";
            // 
            // Dorveren10PropertyBagConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1128, 705);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Dorveren10PropertyBagConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dorveren Workspace Property Bag Configuration";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnNewPropertyFarm;
        private System.Windows.Forms.Button btnFetchFarm;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.TextBox txtPropertyValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPropertyName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gridView;
        private System.Windows.Forms.Button btnNewPropertySiteCollection;
        private System.Windows.Forms.Button btnFetchSiteCollection;
        private System.Windows.Forms.Button btnNewPropertywebApplication;
        private System.Windows.Forms.Button btnFetchWebApplication;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbSiteCollection;
        private System.Windows.Forms.ComboBox cmbWebApplication;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.RadioButton rdoShowAll;
        private System.Windows.Forms.RadioButton rdoDorveren;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClear;
    }
}
