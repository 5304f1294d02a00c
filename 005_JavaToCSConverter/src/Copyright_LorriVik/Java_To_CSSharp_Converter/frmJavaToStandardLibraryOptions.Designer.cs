namespace Copyright_LorriVik.Java_To_CSSharp_Converter
{
    partial class frmJavaToStandardLibraryOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkUseUsingNamespaceStd;
        private System.Windows.Forms.CheckBox chkConvertArraysToVectors;
        private System.Windows.Forms.CheckBox chkConvertConstraintsUsingConcepts;
        private System.Windows.Forms.CheckBox chkStdFormat;
        private System.Windows.Forms.CheckBox chkFixedWidthIntegerTypes;
        private System.Windows.Forms.CheckBox chkUseStdStringStartsWithEndsWithMethods;
        private System.Windows.Forms.CheckBox chkUseMapContains;
        private System.Windows.Forms.CheckBox chkConvertJavaWrapperTypesToStdOptional;
        private System.Windows.Forms.CheckBox chkStdOptional;
        private System.Windows.Forms.CheckBox chkStdScopedLock;
        private System.Windows.Forms.CheckBox chkSmartPointers;
        private System.Windows.Forms.CheckBox chkConvertObjectToStdAny;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton optU32Characters;
        private System.Windows.Forms.RadioButton optU16Characters;
        private System.Windows.Forms.RadioButton optNarrowCharacters;
        private System.Windows.Forms.RadioButton optWideCharacters;
        private System.Windows.Forms.CheckBox chkUseNumbersHeader;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkUseUsingNamespaceStd = new System.Windows.Forms.CheckBox();
            this.chkUseNumbersHeader = new System.Windows.Forms.CheckBox();
            this.chkConvertArraysToVectors = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.optU32Characters = new System.Windows.Forms.RadioButton();
            this.optU16Characters = new System.Windows.Forms.RadioButton();
            this.optNarrowCharacters = new System.Windows.Forms.RadioButton();
            this.optWideCharacters = new System.Windows.Forms.RadioButton();
            this.chkUseStdStringStartsWithEndsWithMethods = new System.Windows.Forms.CheckBox();
            this.chkUseMapContains = new System.Windows.Forms.CheckBox();
            this.chkConvertConstraintsUsingConcepts = new System.Windows.Forms.CheckBox();
            this.chkStdFormat = new System.Windows.Forms.CheckBox();
            this.chkFixedWidthIntegerTypes = new System.Windows.Forms.CheckBox();
            this.chkConvertJavaWrapperTypesToStdOptional = new System.Windows.Forms.CheckBox();
            this.chkStdOptional = new System.Windows.Forms.CheckBox();
            this.chkStdScopedLock = new System.Windows.Forms.CheckBox();
            this.chkSmartPointers = new System.Windows.Forms.CheckBox();
            this.chkConvertObjectToStdAny = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(561, 528);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 32);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(466, 528);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(90, 32);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chkUseNumbersHeader);
            this.panel1.Controls.Add(this.chkUseUsingNamespaceStd);
            this.panel1.Controls.Add(this.chkConvertArraysToVectors);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.chkUseStdStringStartsWithEndsWithMethods);
            this.panel1.Controls.Add(this.chkUseMapContains);
            this.panel1.Controls.Add(this.chkConvertConstraintsUsingConcepts);
            this.panel1.Controls.Add(this.chkStdFormat);
            this.panel1.Controls.Add(this.chkFixedWidthIntegerTypes);
            this.panel1.Controls.Add(this.chkConvertJavaWrapperTypesToStdOptional);
            this.panel1.Controls.Add(this.chkStdOptional);
            this.panel1.Controls.Add(this.chkStdScopedLock);
            this.panel1.Controls.Add(this.chkSmartPointers);
            this.panel1.Controls.Add(this.chkConvertObjectToStdAny);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 502);
            this.panel1.TabIndex = 0;
            // 
            // chkUseUsingNamespaceStd
            // 
            this.chkUseUsingNamespaceStd.Location = new System.Drawing.Point(12, 443);
            this.chkUseUsingNamespaceStd.Name = "chkAddUsingNamespaceStd";
            this.chkUseUsingNamespaceStd.Size = new System.Drawing.Size(484, 24);
            this.chkUseUsingNamespaceStd.TabIndex = 14;
            this.chkUseUsingNamespaceStd.Text = "Add 'using namespace std' to implementation files";
            this.chkUseUsingNamespaceStd.UseVisualStyleBackColor = true;
            // 
            // chkConvertArraysToVectors
            // 
            this.chkConvertArraysToVectors.Location = new System.Drawing.Point(12, 168);
            this.chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
            this.chkConvertArraysToVectors.Size = new System.Drawing.Size(326, 24);
            this.chkConvertArraysToVectors.TabIndex = 1;
            this.chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
            this.chkConvertArraysToVectors.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.optU32Characters);
            this.groupBox3.Controls.Add(this.optU16Characters);
            this.groupBox3.Controls.Add(this.optNarrowCharacters);
            this.groupBox3.Controls.Add(this.optWideCharacters);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(342, 140);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "String && character conversion";
            // 
            // optU32Characters
            // 
            this.optU32Characters.Location = new System.Drawing.Point(30, 105);
            this.optU32Characters.Name = "optU32Characters";
            this.optU32Characters.Size = new System.Drawing.Size(271, 24);
            this.optU32Characters.TabIndex = 3;
            this.optU32Characters.Text = "std::u32string && char32_t";
            this.optU32Characters.UseVisualStyleBackColor = true;
            // 
            // optU16Characters
            // 
            this.optU16Characters.Location = new System.Drawing.Point(30, 80);
            this.optU16Characters.Name = "optU16Characters";
            this.optU16Characters.Size = new System.Drawing.Size(271, 24);
            this.optU16Characters.TabIndex = 2;
            this.optU16Characters.Text = "std::u16string && char16_t";
            this.optU16Characters.UseVisualStyleBackColor = true;
            // 
            // optNarrowCharacters
            // 
            this.optNarrowCharacters.Location = new System.Drawing.Point(30, 55);
            this.optNarrowCharacters.Name = "optNarrowCharacters";
            this.optNarrowCharacters.Size = new System.Drawing.Size(271, 24);
            this.optNarrowCharacters.TabIndex = 1;
            this.optNarrowCharacters.Text = "std::string && char";
            this.optNarrowCharacters.UseVisualStyleBackColor = true;
            // 
            // optWideCharacters
            // 
            this.optWideCharacters.Location = new System.Drawing.Point(30, 30);
            this.optWideCharacters.Name = "optWideCharacters";
            this.optWideCharacters.Size = new System.Drawing.Size(271, 24);
            this.optWideCharacters.TabIndex = 0;
            this.optWideCharacters.Text = "std::wstring && wchar_t";
            this.optWideCharacters.UseVisualStyleBackColor = true;
            // 
            // chkUseStdStringStartsWithEndsWithMethods
            // 
            this.chkUseStdStringStartsWithEndsWithMethods.Location = new System.Drawing.Point(12, 393);
            this.chkUseStdStringStartsWithEndsWithMethods.Name = "chkUseStringStartsWithEndsWithMethods";
            this.chkUseStdStringStartsWithEndsWithMethods.Size = new System.Drawing.Size(565, 24);
            this.chkUseStdStringStartsWithEndsWithMethods.TabIndex = 11;
            this.chkUseStdStringStartsWithEndsWithMethods.Text = "Use std::string 'starts_with' and 'ends_with' methods (C++20)";
            this.chkUseStdStringStartsWithEndsWithMethods.UseVisualStyleBackColor = true;
            // 
            // chkUseMapContains
            // 
            this.chkUseMapContains.Location = new System.Drawing.Point(12, 368);
            this.chkUseMapContains.Name = "chkUseMapContains";
            this.chkUseMapContains.Size = new System.Drawing.Size(565, 24);
            this.chkUseMapContains.TabIndex = 10;
            this.chkUseMapContains.Text = "Use std::map and std::unordered_map 'contains' method (C++20)";
            this.chkUseMapContains.UseVisualStyleBackColor = true;
            // 
            // chkConvertConstraintsUsingConcepts
            // 
            this.chkConvertConstraintsUsingConcepts.Location = new System.Drawing.Point(12, 343);
            this.chkConvertConstraintsUsingConcepts.Name = "chkConvertConstraintsUsingConcepts";
            this.chkConvertConstraintsUsingConcepts.Size = new System.Drawing.Size(616, 24);
            this.chkConvertConstraintsUsingConcepts.TabIndex = 9;
            this.chkConvertConstraintsUsingConcepts.Text = "Convert base class generic constraints using C++20 concepts";
            this.chkConvertConstraintsUsingConcepts.UseVisualStyleBackColor = true;
            // 
            // chkStdFormat
            // 
            this.chkStdFormat.Location = new System.Drawing.Point(12, 218);
            this.chkStdFormat.Name = "chkStdFormat";
            this.chkStdFormat.Size = new System.Drawing.Size(592, 24);
            this.chkStdFormat.TabIndex = 3;
            this.chkStdFormat.Text = "Convert String.format to C++20 std::format";
            this.chkStdFormat.UseVisualStyleBackColor = true;
            // 
            // chkFixedWidthIntegerTypes
            // 
            this.chkFixedWidthIntegerTypes.Location = new System.Drawing.Point(12, 193);
            this.chkFixedWidthIntegerTypes.Name = "chkFixedWidthIntegerTypes";
            this.chkFixedWidthIntegerTypes.Size = new System.Drawing.Size(592, 24);
            this.chkFixedWidthIntegerTypes.TabIndex = 2;
            this.chkFixedWidthIntegerTypes.Text = "Convert to fixed-width integer types";
            this.chkFixedWidthIntegerTypes.UseVisualStyleBackColor = true;
            // 
            // chkConvertJavaWrapperTypesToStdOptional
            // 
            this.chkConvertJavaWrapperTypesToStdOptional.Location = new System.Drawing.Point(12, 418);
            this.chkConvertJavaWrapperTypesToStdOptional.Name = "chkJavaWrapperTypesToOptional";
            this.chkConvertJavaWrapperTypesToStdOptional.Size = new System.Drawing.Size(616, 24);
            this.chkConvertJavaWrapperTypesToStdOptional.TabIndex = 13;
            this.chkConvertJavaWrapperTypesToStdOptional.Text = "Convert wrapper types (Integer, Boolean, etc.) to std::optional (C++17)";
            this.chkConvertJavaWrapperTypesToStdOptional.UseVisualStyleBackColor = true;
            // 
            // chkStdOptional
            // 
            this.chkStdOptional.Location = new System.Drawing.Point(12, 318);
            this.chkStdOptional.Name = "chkStdOptional";
            this.chkStdOptional.Size = new System.Drawing.Size(565, 24);
            this.chkStdOptional.TabIndex = 8;
            this.chkStdOptional.Text = "Convert java.util.Optional to std::optional (C++17)";
            this.chkStdOptional.UseVisualStyleBackColor = true;
            // 
            // chkStdScopedLock
            // 
            this.chkStdScopedLock.Location = new System.Drawing.Point(12, 293);
            this.chkStdScopedLock.Name = "chkStdScopedLock";
            this.chkStdScopedLock.Size = new System.Drawing.Size(565, 24);
            this.chkStdScopedLock.TabIndex = 7;
            this.chkStdScopedLock.Text = "Convert 'synchronized' blocks to std::scoped_lock (C++17)";
            this.chkStdScopedLock.UseVisualStyleBackColor = true;
            // 
            // chkSmartPointers
            // 
            this.chkSmartPointers.Location = new System.Drawing.Point(12, 268);
            this.chkSmartPointers.Name = "chkSmartPointers";
            this.chkSmartPointers.Size = new System.Drawing.Size(494, 24);
            this.chkSmartPointers.TabIndex = 6;
            this.chkSmartPointers.Text = "Convert to 'smart' pointers via std::shared_ptr";
            this.chkSmartPointers.UseVisualStyleBackColor = true;
            // 
            // chkConvertObjectToStdAny
            // 
            this.chkConvertObjectToStdAny.Location = new System.Drawing.Point(12, 243);
            this.chkConvertObjectToStdAny.Name = "chkConvertObjectToStdAny";
            this.chkConvertObjectToStdAny.Size = new System.Drawing.Size(427, 24);
            this.chkConvertObjectToStdAny.TabIndex = 5;
            this.chkConvertObjectToStdAny.Text = "Convert java.lang.Object to std::any (C++17)";
            this.chkConvertObjectToStdAny.UseVisualStyleBackColor = true;
            // 
            // chkUseNumbersHeader
            // 
            this.chkUseNumbersHeader.Location = new System.Drawing.Point(12, 468);
            this.chkUseNumbersHeader.Name = "chkNumbersHeader";
            this.chkUseNumbersHeader.Size = new System.Drawing.Size(509, 24);
            this.chkUseNumbersHeader.TabIndex = 15;
            this.chkUseNumbersHeader.Text = "Convert Math.E and Math.PI using numbers header (C++20)";
            this.chkUseNumbersHeader.UseVisualStyleBackColor = true;
            // 
            // frmJavaToStandardLibraryOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(664, 573);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmJavaToStandardLibraryOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<set at runtime>";
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
