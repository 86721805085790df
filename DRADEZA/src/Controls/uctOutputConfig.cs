/*
 * Shows the detected input format and lets the user pick an output format, a PDF/A variant, a
 * document type and a quality level. Callers fill the lists first (FillCbxOutputItems,
 * FillCbxOutputPDFAType, FillCbxDocType, FillCbxQuality) and only then set the string properties,
 * because each setter looks up its text among the current items and falls back to a default index.
 * The doc type and quality rows are shown or hidden by the Display methods and by the doc type
 * change handler. When those rows are hidden, the DocType and DocQuality getters return an empty
 * string. Changing the output type rebuilds the PDF/A list and shows it only for "PDFA". Most
 * methods log exceptions through LogFileManager and swallow them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Controls
{
    public partial class uctOutputConfig : UserControl
    {
        /// <summary>
        /// Read only by FillCbxDocType: with PDF input and PDF output, true limits the doc type
        /// list to "Default".
        /// </summary>
        public bool IsScan4U = false;
        /// <summary>
        /// The setter also copies the value into lblInputType. OutputType and FillCbxDocType
        /// compare against this value, so set it before calling them.
        /// </summary>
        public string InputType
        {
            get
            {
                return _inputType;
            }
            set
            {
                _inputType = value;
                lblInputType.Text = value;
            }
        }

        private string _inputType = string.Empty;
        public string OutputType
        {
            get
            {
                return cbxOutputType.Text;
            }
            set
            {
                // FindStringExact returns -1 when nothing matches, and assigning -1 clears the
                // selection. The fallbacks below run only when the list has items, since index 0
                // on an empty list would throw.
                cbxOutputType.SelectedIndex = cbxOutputType.FindStringExact(value);
                if (cbxOutputType.SelectedIndex == -1 && cbxOutputType.Items.Count > 0)
                {
                    // Example: with input "PDF" and a requested TIF that is not in the list, the
                    // selection stays empty and the doc type and quality rows are hidden.
                    if (this.InputType == "PDF" && value == OBSConst.FormatTif)
                    {
                        cbxOutputType.SelectedIndex = -1;
                        DisplayQualityAndDocType(false);
                        return;
                    }
                    else if (!this.InputType.Equals("") && cbxOutputType.Items.Contains(this.InputType))
                    {
                        // Otherwise fall back to the same format as the input, e.g. input "JPG"
                        // picks "JPG" when the list holds it.
                        cbxOutputType.SelectedIndex = cbxOutputType.Items.IndexOf(this.InputType);
                        return;
                    }
                    // With no usable input match, select the first output type.
                    cbxOutputType.SelectedIndex = 0;
                }
            }
        }

        public string OutputPDFAType
        {
            get
            {
                return cbxOutputPDFAType.Text;
            }
            set
            {
                cbxOutputPDFAType.SelectedIndex = cbxOutputPDFAType.FindStringExact(value);
                if (cbxOutputPDFAType.SelectedIndex == -1)
                {
                    // There is no item count guard here; if the default constant is absent,
                    // IndexOf gives -1 and the selection stays cleared.
                    cbxOutputPDFAType.SelectedIndex = cbxOutputPDFAType.Items.IndexOf(OBSConst.DEFAULT_DOC_TYPE_PDFA);
                }
            }
        }
        public string DocQuality
        {
            get
            {
                // A hidden quality row reads as empty, whatever is still selected in it.
                if (cbxDocQuality.Visible)
                {
                    return cbxDocQuality.Text;
                }
                return string.Empty;
            }
            set
            {
                cbxDocQuality.SelectedIndex = cbxDocQuality.FindStringExact(value);
                if (cbxDocQuality.SelectedIndex == -1 && cbxDocQuality.Items.Count > 0)
                {
                    // Index 1 is "Standard" when the list was built by FillCbxQuality ("Low",
                    // "Standard", "High").
                    cbxDocQuality.SelectedIndex = 1;
                }
            }
        }

        public string DocType
        {
            get
            {
                // As with DocQuality, a hidden row yields an empty string.
                if (cbxDocType.Visible)
                {
                    return cbxDocType.Text;
                }
                return string.Empty;
            }
            set
            {
                cbxDocType.SelectedIndex = cbxDocType.FindStringExact(value);
                if (cbxDocType.SelectedIndex == -1 && cbxDocType.Items.Count > 0)
                {
                    // An unknown doc type falls back to the first entry of the current list.
                    cbxDocType.SelectedIndex = 0;
                }
            }
        }

        public uctOutputConfig()
        {
            // InitializeComponent must run first because it creates the controls that CustomUi and
            // Traduction then overwrite.
            InitializeComponent();
            CustomUi();
            Traduction();
        }

        private void CustomUi()
        {
            try
            {
                this.lblInputType.ForeColor = System.Drawing.Color.Black;
                this.lblDocumentType.ForeColor = System.Drawing.Color.Black;
                this.lblDocumentQuality.ForeColor = System.Drawing.Color.Black;
                this.lblConversiontype.ForeColor = System.Drawing.Color.Black;
                this.lblTypeSortie.ForeColor = System.Drawing.Color.Black;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void Traduction()
        {
            try
            {
                // Labels take their text from I18n keys, replacing the designer's French text.
                // lblInputType keeps its designer text until InputType is set.
                lblConversiontype.Text = I18n._("lblConversiontype.Text");
                lblTypeSortie.Text = I18n._("frmSharePointWorkflowSettings.lblOutputTypeText");
                lblDocumentQuality.Text = I18n._("uctOutputConfig_lblDocumentQuality.Text");
                lblDocumentType.Text = I18n._("uctOutputConfig_lblDocumentType.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method fill cbxOutputType with item
        /// </summary>
        public void FillCbxOutputItems(List<string> outputTypes)
        {
            try
            {
                // Clearing first makes repeated calls replace the list instead of appending, and
                // it drops the current selection, so OutputType must be set again afterwards. A
                // null list leaves the combo empty; null or empty entries are skipped.
                cbxOutputType.Items.Clear();
                if (outputTypes != null)
                {
                    foreach (string item in outputTypes)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            cbxOutputType.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public void DisplayCbxOutputPDFAType(bool isVisible)
        {
            try
            {
                cbxOutputPDFAType.Visible = isVisible;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method display or not cbxQuality and cbxDocType
        /// </summary>
        public void DisplayQualityAndDocType(bool isVisible)
        {
            try
            {
                // Label and combo are toggled together. Hiding them also makes the DocType and
                // DocQuality getters return empty strings.
                cbxDocQuality.Visible = isVisible;
                lblDocumentQuality.Visible = isVisible;
                cbxDocType.Visible = isVisible;
                lblDocumentType.Visible = isVisible;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method displays or not cbx Quality 
        /// </summary>
        /// <param name="outputType"></param>
        public void DisplayCbxQuality(string outputType)
        {
            try
            {
                // The comparison is exact and case sensitive, so only "Excel" hides quality. Any
                // other value leaves visibility unchanged; this method never shows the row.
                if (outputType.Equals("Excel"))
                {
                    this.cbxDocQuality.Visible = false;
                    this.lblDocumentQuality.Visible = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method fill cbxDocType
        /// </summary>
        /// <param name="outputType"></param>
        public void FillCbxDocType(string outputType)
        {
            try
            {
                // Every known format clears and refills the list and then sets the selection.
                // Setting SelectedIndex raises cbxDocType_SelectedIndexChanged, which recomputes
                // quality visibility. Unknown formats, including "Excel" in another case, leave
                // the list untouched.
                switch (outputType)
                {
                    case "WORD":
                        this.cbxDocType.Items.Clear();
                        this.cbxDocType.Items.AddRange(new object[] { "WORD 2007" });
                        this.cbxDocType.SelectedIndex = 0;
                        break;
                    case "EXCEL":
                        this.cbxDocType.Items.Clear();
                        this.cbxDocType.Items.AddRange(new object[] { "Excel 97-2003", "Excel 2007" });
                        this.cbxDocType.SelectedIndex = 0;
                        break;
                    case "PDFA":
                        this.cbxDocType.Items.Clear();
                        this.cbxDocType.Items.AddRange(new object[] { "Text/Image" });
                        this.cbxDocType.SelectedIndex = 0;
                        break;
                    case "PDF":
                        this.cbxDocType.Items.Clear();
                        // The input comparison ignores case, e.g. "tif" becomes "TIF" and offers
                        // "Image" and "Text/Image".
                        if (InputType.ToUpper() == "TIF")
                            cbxDocType.Items.AddRange(new object[] { "Image", "Text/Image" });
                        else if (InputType.ToUpper() == "PDF")
                        {
                            // "Default" is the only choice here, so the change handler hides the
                            // quality row.
                            if (IsScan4U)
                            {
                                cbxDocType.Items.AddRange(new object[] { "Default" });
                            }
                            else
                            {
                                this.cbxDocType.Items.AddRange(new object[] { "Default", "Image", "Text/Image" });
                            }
                        }
                        else
                        {
                            cbxDocType.Items.AddRange(new object[] { "Image", "Text/Image" });
                        }
                        this.cbxDocType.SelectedIndex = 0;
                        break;
                    case "JPG":
                        cbxDocType.Items.Clear();
                        this.cbxDocType.Items.AddRange(new object[] { "Image" });
                        this.cbxDocType.SelectedIndex = 0;
                        break;
                    case "TIF":
                        this.cbxDocType.Items.Clear();
                        // TIF output has no doc type choices, so the combo is left empty with no
                        // selection.
                        this.cbxDocType.SelectedIndex = -1;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method fill cbxDocQuality
        /// </summary>
        public void FillCbxQuality()
        {
            try
            {
                this.cbxDocQuality.Items.Clear();
                cbxDocQuality.Items.AddRange(new object[] { "Low", "Standard", "High" });
                // Every refill resets the quality to "Standard".
                this.cbxDocQuality.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// This method fill cbxOutputPDFAType
        /// </summary>
        public void FillCbxOutputPDFAType()
        {
            try
            {
                cbxOutputPDFAType.Items.Clear();
                // Entries are added in the order of OBSConst.DOC_TYPE_PDFA_LIST. Clearing first
                // prevents duplicates on repeated calls.
                foreach (string type in OBSConst.DOC_TYPE_PDFA_LIST)
                {
                    cbxOutputPDFAType.Items.Add(type);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// if doctype is default or Excel cbxDocQuality is not visible
        /// else it's display
        /// </summary>
        private void cbxDocType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Quality is shown unless the doc type is "Default", "Excel 97-2003" or "Excel
                // 2007". For example, "Text/Image" shows it and "Excel 2007" hides it.
                this.cbxDocQuality.Visible = this.lblDocumentQuality.Visible =
                    !(this.cbxDocType.Text.Trim() == "Default".Trim())
                    && !cbxDocType.Text.Trim().Equals("Excel 97-2003".Trim()) && !cbxDocType.Text.Trim().Equals("Excel 2007".Trim());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void cbxOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The PDF/A combo is visible only when the selected output item is exactly "PDFA". A
            // null selection hides it.
            this.cbxOutputPDFAType.Visible = this.cbxOutputType.SelectedItem != null && this.cbxOutputType.SelectedItem.ToString() == "PDFA" ? true : false;
            // This runs on every output change and rebuilds the list, which clears its previous
            // selection.
            FillCbxOutputPDFAType();
            // After the rebuild SelectedItem is null, so the selection falls back to
            // OBSConst.DEFAULT_DOC_TYPE_PDFA.
            this.cbxOutputPDFAType.SelectedItem = this.cbxOutputPDFAType.SelectedItem ?? OBSConst.DEFAULT_DOC_TYPE_PDFA;
        }
    }
}
