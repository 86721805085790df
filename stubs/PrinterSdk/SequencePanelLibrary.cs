// Stand-in for the printer SDK, written from the project's caller 002 OBSOpenApiService: the panel
// screens, input controls, job tickets and scan settings the service hands back to the device.
// Plain data: ScanServer writes them as XML in its answers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.ScanSettings;

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls
{
    public enum EditType
    {
        NOEDIT,
        MANDATORY,
        READONLY,
        HIDDEN
    }

    public enum UsageType
    {
        UNIVERSAL
    }

    public enum ButtonSize
    {
        REGULAR,
        COMPACT
    }

    /// <summary>What every control on a panel screen has.</summary>
    public abstract class InputControl
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public EditType EditType { get; set; }
        public UsageType UsageType { get; set; }
        public int IconNo { get; set; }
    }

    public class InputControlCollection : Collection<InputControl>
    {
        /// <summary>The control with this ID, or null.</summary>
        public InputControl this[string id]
        {
            get { return Items.FirstOrDefault(control => control.ID == id); }
        }
    }

    /// <summary>One entry of a selection list: its ID and the text shown.</summary>
    public class Selection
    {
        public Selection(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class ListButton
    {
        public ListButton()
        {
        }

        public ListButton(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class LinkButton
    {
        public bool Enable { get; set; } = true;
    }

    public class JobTicketCustomSetting
    {
        public bool LinkCustomSettingScreen { get; set; }
    }

    /// <summary>One button of the job ticket screen: a workflow with its scan settings.</summary>
    public class JobTicket
    {
        public JobTicket(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public int IconNo { get; set; }
        public JobTicketCustomSetting CustomSetting { get; set; } = new JobTicketCustomSetting();
        public ScanSetting ScanSetting { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input
{
    public enum KeyBoardType
    {
        ALPHANUMERIC
    }

    public enum AsteriskDisplayType
    {
        NOMASK
    }

    public enum InputType
    {
        NUMERIC
    }

    public enum DateTimeDefaultType
    {
        SPECIFIED
    }

    public enum DateTimeFormat
    {
        DDMMYYYY
    }

    public class StringControl : InputControl
    {
        public KeyBoardType KeyBoardType { get; set; }
        public AsteriskDisplayType AsteriskDisplayType { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string Text { get; set; }
    }

    public class StringSelectionControl : StringControl
    {
        public ListButton ListButton { get; set; } = new ListButton();
        public ButtonSize ButtonSize { get; set; }
        public bool UpdateScreenAfterInput { get; set; }
        public List<Selection> Selections { get; } = new List<Selection>();
    }

    /// <summary>A text box whose list button searches the entries for what was typed.</summary>
    public class SearchStringControl : StringSelectionControl
    {
    }

    public class DynamicSelectionControl : InputControl
    {
        public string ListButtonName { get; set; }
        public ButtonSize ButtonSize { get; set; }
        public bool UpdateScreenAfterInput { get; set; }
        public List<Selection> Selections { get; } = new List<Selection>();
        public string DefaultID { get; set; }
    }

    public class NumericControl : InputControl
    {
        public InputType InputType { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public int Value { get; set; }
    }

    public class DateAndTimeControl : InputControl
    {
        public DateTimeDefaultType DefaultType { get; set; }
        public DateTimeFormat DateTimeFormat { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }

    /// <summary>What the user entered in one control, as the device reports it.</summary>
    public class InputControlValue
    {
        public string ControlID { get; set; }
        public string Value { get; set; }
    }

    public class InputControlValueCollection : Collection<InputControlValue>
    {
        /// <summary>The value of the control with this ID; KeyNotFoundException when the device sent none.</summary>
        public InputControlValue this[string controlId]
        {
            get
            {
                InputControlValue value = Items.FirstOrDefault(v => v.ControlID == controlId);
                if (value == null) throw new KeyNotFoundException("No value for control " + controlId);
                return value;
            }
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.ScanSettings
{
    public enum ScanFileType { PDF, CompactPDF, TIFF }

    public enum ScanResolutionType { Resolution200x100, Resolution200x200, Resolution300x300, Resolution400x400, Resolution600x600 }

    public enum ScanColorType { FullColor, GrayScale, BlackWhite }

    public enum ScanBackgroundRemovalType { Off }

    public enum ScanBindingPositionType { Left }

    public enum ScanOriginalDirectionType { Portrait }

    public enum ScanOriginalType { Text }

    public enum ScanSizeType { A4 }

    /// <summary>One scan setting: whether the panel shows it and lets the user change it.</summary>
    public class ScanItemSetting
    {
        public bool Visible { get; set; }
        public bool AllowEdit { get; set; }
    }

    public class ScanItemSetting<T> : ScanItemSetting
    {
        public T Default { get; set; }
    }

    public class ScanFileTypeSelectable
    {
        public bool Pdf { get; set; }
        public bool CompactPdf { get; set; }
        public bool Tiff { get; set; }
        public bool Jpeg { get; set; }
    }

    public class ScanFileTypeSetting : ScanItemSetting<ScanFileType>
    {
        public bool PdfEncryption { get; set; }
        public ScanFileTypeSelectable Selectable { get; set; } = new ScanFileTypeSelectable();
    }

    public class ScanResolutionSelectable
    {
        public bool Dpi200x100 { get; set; }
        public bool Dpi200x200 { get; set; }
        public bool Dpi300x300 { get; set; }
        public bool Dpi400x400 { get; set; }
        public bool Dpi600x600 { get; set; }
    }

    public class ScanResolutionSetting : ScanItemSetting<ScanResolutionType>
    {
        public ScanResolutionSelectable Selectable { get; set; } = new ScanResolutionSelectable();
    }

    public class ScanColorSelectable
    {
        public bool FullColor { get; set; }
        public bool GrayScale { get; set; }
        public bool Black { get; set; }
    }

    public class ScanColorSetting : ScanItemSetting<ScanColorType>
    {
        public ScanColorSelectable Selectable { get; set; } = new ScanColorSelectable();
    }

    public class ScanSetting
    {
        public bool Enabled { get; set; }
        public ScanFileTypeSetting FileType { get; set; } = new ScanFileTypeSetting();
        public ScanResolutionSetting Resolution { get; set; } = new ScanResolutionSetting();
        public ScanColorSetting Color { get; set; } = new ScanColorSetting();
        public ScanItemSetting<ScanBackgroundRemovalType> BackgroundRemoval { get; set; } = new ScanItemSetting<ScanBackgroundRemovalType>();
        public ScanItemSetting<ScanBindingPositionType> BindingPosition { get; set; } = new ScanItemSetting<ScanBindingPositionType>();
        /// <summary>Null leaves duplex to the device.</summary>
        public ScanItemSetting Duplex { get; set; } = new ScanItemSetting();
        public ScanItemSetting<ScanOriginalDirectionType> OriginalDirection { get; set; } = new ScanItemSetting<ScanOriginalDirectionType>();
        public ScanItemSetting SeparateScan { get; set; } = new ScanItemSetting();
        public ScanItemSetting<ScanOriginalType> OriginalType { get; set; } = new ScanItemSetting<ScanOriginalType>();
        public ScanItemSetting<ScanSizeType> ScanSize { get; set; } = new ScanItemSetting<ScanSizeType>();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens
{
    using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;

    public abstract class PanelScreen
    {
        protected PanelScreen(string id, string title)
        {
            ID = id;
            Title = title;
        }

        public string ID { get; set; }
        public string Title { get; set; }
    }

    /// <summary>The screen listing the job tickets (one per workflow).</summary>
    public class JobTicketScreen : PanelScreen
    {
        public JobTicketScreen(string id, string title) : base(id, title)
        {
        }

        public ButtonSize ButtonSize { get; set; }
    }

    /// <summary>The screen showing the input controls of one job ticket.</summary>
    public class CustomSettingScreen : PanelScreen
    {
        public CustomSettingScreen(string id, string title) : base(id, title)
        {
        }

        public LinkButton LinkButton { get; set; } = new LinkButton();
    }
}
