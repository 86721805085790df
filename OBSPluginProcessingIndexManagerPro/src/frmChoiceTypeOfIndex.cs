/*
 * A dialog in which the user names an index, marks it as mandatory or not, and picks its type:
 * list, text, number, decimal, date or formatted. On validation it rejects empty or duplicate
 * names and then branches on the static slot number uctIndex.indiceControlIndexFormat. When that
 * number is -1, it only records the chosen type as a string in static uctIndex state. Otherwise it
 * builds a new control for that slot of uctIndex.IndexViewList, handing formatted indexes to
 * frmEditIndex and list indexes to LISTDB data. Afterwards it asks the static controlIndex, if
 * set, to refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DRADEZA;

using OPI;

namespace OBSPluginProcessingIndexManagerPro;

public class frmChoiceTypeOfIndex : Form
{
    /// <summary>
    /// Shared by every instance of this form. btnValidate_Click calls UpdateControl on it whenever
    /// it is non-null, unless validation returned early or threw.
    /// </summary>
    public static uctIndex controlIndex;

    /// <summary>
    /// The four fields below are set only by the four-argument constructor and are copied onto the
    /// uctListIndex built for a list index. With the default constructor they stay false or null.
    /// </summary>
    private bool _includeAllItem;

    private bool _IncludeAllPathIndex;

    private bool _fixedDepth;

    private string _separator;

    private IContainer components;

    private GroupBox choiceTypeIndex;

    private RadioButton textIndex;

    private RadioButton elementOfList;

    private Button btnValidate;

    private Button btnCancel;

    private RadioButton formatedIndex;

    private RadioButton dateIndex;

    private RadioButton numberIndex;

    private ComboBox dateFormat;

    private Label label1;

    private TextBox indexName;

    private ToolTip toolTip1;

    private CheckBox checkMandatoryField;

    private RadioButton decimalIndex;

    public bool mandatory
    {
        get
        {
            return checkMandatoryField.Checked;
        }
        set
        {
            checkMandatoryField.Checked = value;
        }
    }

    public string nomIndex
    {
        get
        {
            return indexName.Text;
        }
        set
        {
            indexName.Text = value;
        }
    }

    public string dateForm
    {
        get
        {
            return dateFormat.Text;
        }
        set
        {
            dateFormat.Text = value;
        }
    }

    /// <summary>
    /// These setters only swap the field reference and never add the new button to the group box.
    /// btnValidate_Click reads whichever object the field holds at that moment.
    /// </summary>
    public RadioButton list
    {
        get
        {
            return elementOfList;
        }
        set
        {
            elementOfList = value;
        }
    }

    public RadioButton textInd
    {
        get
        {
            return textIndex;
        }
        set
        {
            textIndex = value;
        }
    }

    public RadioButton dateInd
    {
        get
        {
            return dateIndex;
        }
        set
        {
            dateIndex = value;
        }
    }

    public RadioButton nombre
    {
        get
        {
            return numberIndex;
        }
        set
        {
            numberIndex = value;
        }
    }

    public RadioButton decimalNumber
    {
        get
        {
            return decimalIndex;
        }
        set
        {
            decimalIndex = value;
        }
    }

    public RadioButton formatedInd
    {
        get
        {
            return formatedIndex;
        }
        set
        {
            formatedIndex = value;
        }
    }

    /// <summary>
    /// Layout steps for placing existing parts in the frmEditIndex panel. Part i goes to x = 103
    /// and y = 50 * (i + 1) - 20, so the first three parts sit at y = 30, 80 and 130.
    /// </summary>
    private int pasHorizontal = 103;

    private int pasVertical = 50;

    /// <summary>
    /// Leaves the list options at their defaults: false, false, null and false.
    /// </summary>
    public frmChoiceTypeOfIndex()
    {
        InitializeComponent();
        Traduction();
        CustomUI();
    }

    public frmChoiceTypeOfIndex(bool includeAllItem, bool IncludeAllPathIndex, string separator, bool fixedDepth)
    {
        // InitializeComponent must run first, because Traduction and CustomUI both write to the
        // controls it creates.
        InitializeComponent();
        Traduction();
        _includeAllItem = includeAllItem;
        _IncludeAllPathIndex = IncludeAllPathIndex;
        _separator = separator;
        _fixedDepth = fixedDepth;
        CustomUI();
    }

    /// <summary>
    /// Replaces the designer's icon and button images with files named by OBSConst paths. Nothing
    /// here catches errors, so a failure in Image.FromFile or the Icon constructor propagates out
    /// of the form's constructor.
    /// </summary>
    private void CustomUI()
    {
        Icon = new Icon(OBSConst.ProductIco);
        choiceTypeIndex.ForeColor = OBSConst.gbxForeColor;
        btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
    }

    /// <summary>
    /// Overwrites the designer captions with I18n lookups. If a lookup throws, the error is logged
    /// and the remaining controls keep their designer text.
    /// </summary>
    private void Traduction()
    {
        try
        {
            Text = I18n._("frmChoiceTypeOfIndex.Text");
            label1.Text = I18n._("lblIndexName.Text");
            checkMandatoryField.Text = I18n._("checkMandatoryField.Text");
            choiceTypeIndex.Text = I18n._("choiceTypeIndex.Text");
            elementOfList.Text = I18n._("elementOfList.Text");
            textIndex.Text = I18n._("textIndex.Text");
            numberIndex.Text = I18n._("numberIndex.Text");
            dateIndex.Text = I18n._("dateIndex");
            formatedIndex.Text = I18n._("formatedIndex.Text");
            btnValidate.Text = I18n._("btnValider.Text");
            btnCancel.Text = I18n._("btnCancel.Text");
            decimalIndex.Text = I18n._("decimal.Text");
        }
        catch (Exception exception)
        {
            LogFileManager.Error("", GetType(), exception);
        }
    }

    private void btnValidate_Click(object sender, EventArgs e)
    {
        // This first instance is replaced in every branch that uses the variable.
        uctIndexFormat controlIndexFormat = new uctIndexFormat();
        try
        {
            // The name is checked for duplicates by uctIndex.FindedIndex, which is also given the
            // current slot number.
            if (!uctIndex.FindedIndex(nomIndex, uctIndex.indiceControlIndexFormat))
            {
                // Only an exactly empty name is refused, so a name of spaces passes this test.
                if (nomIndex != string.Empty)
                {
                    // With slot -1 no control is built here: only the mandatory flag and a type
                    // string go into static uctIndex state before the form closes.
                    if (uctIndex.indiceControlIndexFormat == -1)
                    {
                        uctIndex.IsMandatoryFields = checkMandatoryField.Checked;
                        // These are separate ifs rather than else-ifs, and Close does not leave
                        // the method. Because the radio buttons share one group box, at most one
                        // branch runs. If none is checked, the form stays open and TypeIndex keeps
                        // its old value.
                        if (formatedIndex.Checked)
                        {
                            uctIndex.TypeIndex = TheIndexTypes.Formated.ToString();
                            Close();
                        }
                        if (elementOfList.Checked)
                        {
                            // When no list exists, the method shows a message and returns, so the
                            // form stays open and controlIndex is not refreshed.
                            if (!LISTDB.VerifyListsExist())
                            {
                                MessageBox.Show(I18n._("frmChoiceTypeOfIndex.msg.AnyListExist"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                            else
                            {
                                // The list type is stored as the literal "Liste", not as a
                                // TheIndexTypes name like the other branches.
                                uctIndex.TypeIndex = "Liste";
                                Close();
                            }
                        }
                        if (textIndex.Checked)
                        {
                            uctIndex.TypeIndex = TheIndexTypes.Text.ToString();
                            Close();
                        }
                        if (dateIndex.Checked)
                        {
                            uctIndex.TypeIndex = TheIndexTypes.Date.ToString();
                            Close();
                        }
                        if (numberIndex.Checked)
                        {
                            uctIndex.TypeIndex = TheIndexTypes.Number.ToString();
                            Close();
                        }
                        if (decimalIndex.Checked)
                        {
                            uctIndex.TypeIndex = TheIndexTypes.Decimal.ToString();
                            Close();
                        }
                    }
                    else
                    {
                        // Existing slot: the object at IndexViewList[indiceControlIndexFormat] is
                        // replaced with a control matching the chosen type, built from the current
                        // name and mandatory flag.
                        if (textIndex.Checked)
                        {
                            // A text index has one part typed "Text", hides the format field and
                            // its label, and takes its picture from the upper-case type name
                            // "TEXT".
                            controlIndexFormat = new uctIndexFormat();
                            controlIndexFormat.TypeIndex = TheIndexTypes.Text;
                            controlIndexFormat.ListOfParts = new System.Collections.ArrayList();
                            uctPartOfIndex value = new uctPartOfIndex();
                            value.partType.Text = TheIndexTypes.Text.ToString();
                            controlIndexFormat.ListOfParts.Add(value);
                            controlIndexFormat.indexName.Text = indexName.Text;
                            controlIndexFormat.Indice = uctIndex.indiceControlIndexFormat;
                            controlIndexFormat.MandatoryField = mandatory;
                            controlIndexFormat.indexFormat.Visible = false;
                            controlIndexFormat.indexFormatLabel.Visible = false;
                            controlIndexFormat.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Text.ToString().ToUpper());
                            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
                            Close();
                        }
                        if (dateIndex.Checked)
                        {
                            // A date index keeps its format field visible. Its single part carries
                            // the chosen date format, and the format text wraps it, so a selected
                            // format F gives "D(F)".
                            controlIndexFormat = new uctIndexFormat();
                            controlIndexFormat.TypeIndex = TheIndexTypes.Date;
                            controlIndexFormat.ListOfParts = new System.Collections.ArrayList();
                            uctPartOfIndex value2 = new uctPartOfIndex();
                            value2.partType.Text = dateFormat.Text;
                            controlIndexFormat.ListOfParts.Add(value2);
                            controlIndexFormat.indexFormat.Text = "D(" + dateFormat.Text + ")";
                            controlIndexFormat.indexName.Text = indexName.Text;
                            controlIndexFormat.Indice = uctIndex.indiceControlIndexFormat;
                            controlIndexFormat.MandatoryField = mandatory;
                            controlIndexFormat.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Date.ToString().ToUpper());
                            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
                            Close();
                        }
                        if (numberIndex.Checked)
                        {
                            // A number index is built like a text index, with type name "Number"
                            // and picture key "NUMBER".
                            controlIndexFormat = new uctIndexFormat();
                            controlIndexFormat.TypeIndex = TheIndexTypes.Number;
                            controlIndexFormat.ListOfParts = new System.Collections.ArrayList();
                            uctPartOfIndex value3 = new uctPartOfIndex();
                            value3.partType.Text = TheIndexTypes.Number.ToString();
                            controlIndexFormat.ListOfParts.Add(value3);
                            controlIndexFormat.indexName.Text = indexName.Text;
                            controlIndexFormat.Indice = uctIndex.indiceControlIndexFormat;
                            controlIndexFormat.MandatoryField = mandatory;
                            controlIndexFormat.indexFormat.Visible = false;
                            controlIndexFormat.indexFormatLabel.Visible = false;
                            controlIndexFormat.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Number.ToString().ToUpper());
                            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
                            Close();
                        }
                        if (decimalNumber.Checked)
                        {
                            // A decimal index follows the same pattern, with type name "Decimal"
                            // and picture key "DECIMAL".
                            controlIndexFormat = new uctIndexFormat();
                            controlIndexFormat.TypeIndex = TheIndexTypes.Decimal;
                            controlIndexFormat.ListOfParts = new System.Collections.ArrayList();
                            uctPartOfIndex value4 = new uctPartOfIndex();
                            value4.partType.Text = TheIndexTypes.Decimal.ToString();
                            controlIndexFormat.ListOfParts.Add(value4);
                            controlIndexFormat.indexFormat.Visible = false;
                            controlIndexFormat.indexFormatLabel.Visible = false;
                            controlIndexFormat.indexName.Text = indexName.Text;
                            controlIndexFormat.Indice = uctIndex.indiceControlIndexFormat;
                            controlIndexFormat.MandatoryField = mandatory;
                            controlIndexFormat.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Decimal.ToString().ToUpper());
                            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
                            Close();
                        }
                        if (formatedIndex.Checked)
                        {
                            // A formatted index is edited in frmEditIndex. The editor is seeded
                            // with the name and mandatory flag, and its indexParts list is emptied
                            // before parts are added.
                            frmEditIndex frmEditIndex = new frmEditIndex();
                            frmEditIndex.IndexName.Text = indexName.Text;
                            frmEditIndex.indexParts.Clear();
                            frmEditIndex.mandatoryField = mandatory;
                            // Only an existing formatted uctIndexFormat seeds the editor with
                            // parts. If the slot holds any other control type, the editor starts
                            // with an empty format and part list. If it holds a uctIndexFormat of
                            // another type, neither branch sets formatIndex or controlIndexParts.
                            if (uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] is uctIndexFormat)
                            {
                                controlIndexFormat = new uctIndexFormat();
                                // The control already in the slot is reused and edited in place,
                                // not rebuilt.
                                controlIndexFormat = (uctIndexFormat)uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat];
                                if (controlIndexFormat.TypeIndex == TheIndexTypes.Formated)
                                {
                                    // Adding each part control to the editor panel reparents it
                                    // there, since a WinForms control has one parent. It is then
                                    // positioned using the layout steps.
                                    for (int i = 0; i < controlIndexFormat.ListOfParts.Count; i++)
                                    {
                                        frmEditIndex.panel1.Controls.Add((UserControl)controlIndexFormat.ListOfParts[i]);
                                        ((UserControl)controlIndexFormat.ListOfParts[i]).Location = new System.Drawing.Point(pasHorizontal, pasVertical * (i + 1) - 20);
                                    }
                                    // Each part becomes a short code. A part whose type text
                                    // equals the localized text label becomes "A(length)". Any
                                    // other part uses the first character of its type text, so
                                    // type "Number" with length 5 gives "N(5)". Separators add
                                    // their separator text, and an empty type text throws into the
                                    // outer catch.
                                    for (int j = 0; j < controlIndexFormat.ListOfParts.Count; j++)
                                    {
                                        if (controlIndexFormat.ListOfParts[j] is uctPartOfIndex)
                                        {
                                            uctPartOfIndex uctPartOfIndex = new uctPartOfIndex();
                                            uctPartOfIndex = (uctPartOfIndex)controlIndexFormat.ListOfParts[j];
                                            if (uctPartOfIndex.partType.Text == I18n._("ControlPartOfIndex.msg.text"))
                                            {
                                                frmEditIndex.indexParts.Add("A(" + uctPartOfIndex.ParLength.Value + ")");
                                            }
                                            else
                                            {
                                                frmEditIndex.indexParts.Add(uctPartOfIndex.partType.Text[0].ToString() + "(" + uctPartOfIndex.ParLength.Value + ")");
                                            }
                                        }
                                        else
                                        {
                                            uctIndexSeparator uctIndexSeparator = new uctIndexSeparator();
                                            uctIndexSeparator = (uctIndexSeparator)controlIndexFormat.ListOfParts[j];
                                            frmEditIndex.indexParts.Add(uctIndexSeparator.separator.Text);
                                        }
                                    }
                                    frmEditIndex.formatIndex.Text = controlIndexFormat.indexFormat.Text;
                                    // The ArrayList is a new list, but it holds the same part
                                    // controls that are now in the editor panel.
                                    frmEditIndex.controlIndexParts = new System.Collections.ArrayList(controlIndexFormat.ListOfParts);
                                    controlIndexFormat.TypeIndex = TheIndexTypes.Formated;
                                    controlIndexFormat.indexFormat.Visible = true;
                                    controlIndexFormat.indexFormatLabel.Visible = true;
                                    controlIndexFormat.MandatoryField = mandatory;
                                    uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
                                }
                            }
                            else
                            {
                                frmEditIndex.formatIndex.Text = "";
                                frmEditIndex.controlIndexParts = new System.Collections.ArrayList();
                            }
                            // This dialog closes first, and the handler then blocks until the
                            // editor is dismissed. Only after that does controlIndex refresh.
                            Close();
                            frmEditIndex.ShowDialog();
                        }
                        if (elementOfList.Checked)
                        {
                            // The same check as in the -1 branch: with no lists, a message is
                            // shown and the form stays open.
                            if (!LISTDB.VerifyListsExist())
                            {
                                MessageBox.Show(I18n._("frmChoiceTypeOfIndex.msg.AnyListExist"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                            // The new list control is bound to every list from LISTDB, with ID as
                            // the value and Name as the displayed text. It receives the list
                            // options passed to the constructor.
                            System.Collections.Generic.List<DBLIST> lists = LISTDB.GetLists();
                            uctListIndex uctListIndex = new uctListIndex();
                            uctListIndex.SublistIndex = uctListIndex.ListOfSubcontrols;
                            uctListIndex.listIndex.DataSource = lists;
                            uctListIndex.listIndex.ValueMember = "ID";
                            uctListIndex.listIndex.DisplayMember = "Name";
                            uctListIndex.Indice = uctIndex.indiceControlIndexFormat;
                            uctListIndex.indexName.Text = indexName.Text;
                            uctListIndex.MandatoryField = mandatory;
                            uctListIndex.IncludeAllItem = _includeAllItem;
                            uctListIndex.IncludeAllPathIndex = _IncludeAllPathIndex;
                            uctListIndex.Separator = _separator;
                            uctListIndex.FixedDepth = _fixedDepth;
                            // If the slot already held a list control, its displayed list name is
                            // copied onto the new control before the replacement.
                            if (uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] is uctListIndex)
                            {
                                uctListIndex.listIndex.Text = ((uctListIndex)uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat]).listIndex.Text;
                            }
                            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = uctListIndex;
                            Close();
                        }
                    }
                }
                else
                {
                    MessageBox.Show(I18n._("frmChoiceTypeOfIndex.msg.IndexName"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                MessageBox.Show(I18n._("frmChoiceTypeOfIndex.msg.ExistantIndexName"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // This also runs after the duplicate-name and empty-name messages, so the refresh
            // happens even when nothing changed.
            if (controlIndex != null)
            {
                controlIndex.UpdateControl();
            }
        }
        catch (Exception exception)
        {
            // Any exception in validation shows a generic message, is logged, and leaves the form
            // open.
            MessageBox.Show(I18n._("frmChoiceTypeOfIndex.msg.ValidationError"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            LogFileManager.Error("validateButton_Click", GetType(), exception);
        }
    }

    /// <summary>
    /// Builds a uctIndexFormat of the given type whose part list holds one null entry. It sets the
    /// format text to "D(" + selected date format + ")", stores the control in the current slot and
    /// returns it through the ref argument. On an exception the caller's variable may already point
    /// to the new, partly set-up instance.
    /// </summary>
    public void CreateFormatedIndex(TheIndexTypes indexType, ref uctIndexFormat controlIndexFormat)
    {
        try
        {
            uctPartOfIndex value = null;
            controlIndexFormat = new uctIndexFormat();
            controlIndexFormat.TypeIndex = indexType;
            controlIndexFormat.ListOfParts = new System.Collections.ArrayList();
            controlIndexFormat.ListOfParts.Add(value);
            controlIndexFormat.indexFormat.Text = "D(" + dateFormat.Text + ")";
            controlIndexFormat.indexName.Text = indexName.Text;
            controlIndexFormat.Indice = uctIndex.indiceControlIndexFormat;
            controlIndexFormat.MandatoryField = mandatory;
            uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = controlIndexFormat;
        }
        catch (Exception exception)
        {
            LogFileManager.Error("", GetType(), exception);
        }
    }

    /// <summary>
    /// Returns a new part whose type text is the index type name. A Date part instead takes the
    /// selected date format text. Errors are logged and not rethrown.
    /// </summary>
    public void CreatePartOfFormatedIndex(TheIndexTypes indexType, ref uctPartOfIndex controlPartOfIndex)
    {
        try
        {
            controlPartOfIndex = new uctPartOfIndex();
            controlPartOfIndex.partType.Text = indexType.ToString();
            if (indexType == TheIndexTypes.Date)
            {
                controlPartOfIndex.partType.Text = dateFormat.Text;
            }
        }
        catch (Exception exception)
        {
            LogFileManager.Error("", GetType(), exception);
        }
    }

    /// <summary>
    /// Clearing TypeIndex lets the caller see that no type was chosen. Unlike validation, this does
    /// not refresh controlIndex.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        uctIndex.TypeIndex = "";
        Close();
    }

    /// <summary>
    /// The date format box is shown only while the date option is checked. This handler is wired to
    /// CheckedChanged in InitializeComponent.
    /// </summary>
    private void dateIndex_CheckedChanged(object sender, EventArgs e)
    {
        if (dateIndex.Checked)
        {
            dateFormat.Visible = true;
        }
        else
        {
            dateFormat.Visible = false;
        }
    }

    /// <summary>
    /// Every hover or leave loads a new image from its file path.
    /// </summary>
    private void btnCancel_MouseHover(object sender, EventArgs e)
    {
        btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
    }

    private void btnCancel_MouseLeave(object sender, EventArgs e)
    {
        btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
    }

    private void btnValidate_MouseHover(object sender, EventArgs e)
    {
        btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
    }

    private void btnValidate_MouseLeave(object sender, EventArgs e)
    {
        btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container, which owns the tooltip.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The date format box gets nine entries from the form's resources, and the
    /// button images set here are replaced by CustomUI after construction.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChoiceTypeOfIndex));
        this.choiceTypeIndex = new System.Windows.Forms.GroupBox();
        this.decimalIndex = new System.Windows.Forms.RadioButton();
        this.dateFormat = new System.Windows.Forms.ComboBox();
        this.formatedIndex = new System.Windows.Forms.RadioButton();
        this.dateIndex = new System.Windows.Forms.RadioButton();
        this.numberIndex = new System.Windows.Forms.RadioButton();
        this.textIndex = new System.Windows.Forms.RadioButton();
        this.elementOfList = new System.Windows.Forms.RadioButton();
        this.label1 = new System.Windows.Forms.Label();
        this.indexName = new System.Windows.Forms.TextBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.checkMandatoryField = new System.Windows.Forms.CheckBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnValidate = new System.Windows.Forms.Button();
        this.choiceTypeIndex.SuspendLayout();
        this.SuspendLayout();
        this.choiceTypeIndex.Controls.Add(this.decimalIndex);
        this.choiceTypeIndex.Controls.Add(this.dateFormat);
        this.choiceTypeIndex.Controls.Add(this.formatedIndex);
        this.choiceTypeIndex.Controls.Add(this.dateIndex);
        this.choiceTypeIndex.Controls.Add(this.numberIndex);
        this.choiceTypeIndex.Controls.Add(this.textIndex);
        this.choiceTypeIndex.Controls.Add(this.elementOfList);
        resources.ApplyResources(this.choiceTypeIndex, "choiceTypeIndex");
        this.choiceTypeIndex.ForeColor = System.Drawing.Color.Orange;
        this.choiceTypeIndex.Name = "choiceTypeIndex";
        this.choiceTypeIndex.TabStop = false;
        resources.ApplyResources(this.decimalIndex, "decimalIndex");
        this.decimalIndex.ForeColor = System.Drawing.SystemColors.ControlText;
        this.decimalIndex.Name = "decimalIndex";
        this.decimalIndex.TabStop = true;
        this.decimalIndex.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.dateFormat, "dateFormat");
        this.dateFormat.FormattingEnabled = true;
        this.dateFormat.Items.AddRange(new object[9]
        {
            resources.GetString("dateFormat.Items"),
            resources.GetString("dateFormat.Items1"),
            resources.GetString("dateFormat.Items2"),
            resources.GetString("dateFormat.Items3"),
            resources.GetString("dateFormat.Items4"),
            resources.GetString("dateFormat.Items5"),
            resources.GetString("dateFormat.Items6"),
            resources.GetString("dateFormat.Items7"),
            resources.GetString("dateFormat.Items8")
        });
        this.dateFormat.Name = "dateFormat";
        resources.ApplyResources(this.formatedIndex, "formatedIndex");
        this.formatedIndex.BackColor = System.Drawing.Color.White;
        this.formatedIndex.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formatedIndex.Name = "formatedIndex";
        this.formatedIndex.TabStop = true;
        this.formatedIndex.UseVisualStyleBackColor = false;
        resources.ApplyResources(this.dateIndex, "dateIndex");
        this.dateIndex.ForeColor = System.Drawing.SystemColors.ControlText;
        this.dateIndex.Name = "dateIndex";
        this.dateIndex.TabStop = true;
        this.dateIndex.UseVisualStyleBackColor = true;
        this.dateIndex.CheckedChanged += new System.EventHandler(dateIndex_CheckedChanged);
        resources.ApplyResources(this.numberIndex, "numberIndex");
        this.numberIndex.ForeColor = System.Drawing.SystemColors.ControlText;
        this.numberIndex.Name = "numberIndex";
        this.numberIndex.TabStop = true;
        this.numberIndex.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.textIndex, "textIndex");
        this.textIndex.ForeColor = System.Drawing.SystemColors.ControlText;
        this.textIndex.Name = "textIndex";
        this.textIndex.TabStop = true;
        this.textIndex.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.elementOfList, "elementOfList");
        this.elementOfList.ForeColor = System.Drawing.SystemColors.ControlText;
        this.elementOfList.Name = "elementOfList";
        this.elementOfList.TabStop = true;
        this.elementOfList.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        resources.ApplyResources(this.indexName, "indexName");
        this.indexName.Name = "indexName";
        resources.ApplyResources(this.checkMandatoryField, "checkMandatoryField");
        this.checkMandatoryField.Name = "checkMandatoryField";
        this.checkMandatoryField.UseVisualStyleBackColor = true;
        this.btnCancel.BackColor = System.Drawing.Color.White;
        this.btnCancel.BackgroundImage = Resources.btn_vista_cancel_Off_130_30;
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.FlatAppearance.BorderSize = 0;
        this.btnCancel.ForeColor = System.Drawing.Color.White;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = false;
        this.btnCancel.Click += new System.EventHandler(btnCancel_Click);
        this.btnCancel.MouseLeave += new System.EventHandler(btnCancel_MouseLeave);
        this.btnCancel.MouseHover += new System.EventHandler(btnCancel_MouseHover);
        this.btnValidate.BackColor = System.Drawing.Color.White;
        this.btnValidate.BackgroundImage = Resources.btn_vista_ok_Off_130_30;
        resources.ApplyResources(this.btnValidate, "btnValidate");
        this.btnValidate.FlatAppearance.BorderSize = 0;
        this.btnValidate.ForeColor = System.Drawing.Color.White;
        this.btnValidate.Name = "btnValidate";
        this.btnValidate.UseVisualStyleBackColor = false;
        this.btnValidate.Click += new System.EventHandler(btnValidate_Click);
        this.btnValidate.MouseLeave += new System.EventHandler(btnValidate_MouseLeave);
        this.btnValidate.MouseHover += new System.EventHandler(btnValidate_MouseHover);
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.checkMandatoryField);
        this.Controls.Add(this.indexName);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnValidate);
        this.Controls.Add(this.choiceTypeIndex);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmChoiceTypeOfIndex";
        this.ShowInTaskbar = false;
        this.choiceTypeIndex.ResumeLayout(false);
        this.choiceTypeIndex.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
