/*
 * Lists this machine's network cards with their IPv4 address and keeps the chosen card's name in
 * the NAMECARTE_IP preference. Load runs LoadCards, which checks the entry whose name equals the
 * stored one. When the user checks a card, the ItemCheck handler unchecks the others, and
 * SaveConfig writes the checked name back. _updating is set around each change the code itself
 * makes to the check states, so the handler ignores those changes.
 */
using DRADEZA;
using OPI;
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace OBSPluginInputOpenAPI
{
  /// <summary>
  /// The network card of this machine the MFPs send to (preference NAMECARTE_IP, read by
  /// Utility.IpAddress when the printers are registered and when the panel is told where to
  /// send scans). One card is checked at a time.
  /// </summary>
  public class uctIpAdresses : UserControl
  {
    private GroupBox gbxIpAdresses;
    private CheckedListBox chkLbxCards;
    private bool _updating;

    public uctIpAdresses()
    {
      try
      {
        InitializeComponent();
      }
      catch (Exception e)
      {
        LogFileManager.Error("", GetType(), e);
      }
    }

    private void InitializeComponent()
    {
      this.gbxIpAdresses = new System.Windows.Forms.GroupBox();
      this.chkLbxCards = new System.Windows.Forms.CheckedListBox();
      this.gbxIpAdresses.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbxIpAdresses
      // 
      this.gbxIpAdresses.Controls.Add(this.chkLbxCards);
      this.gbxIpAdresses.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbxIpAdresses.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
      this.gbxIpAdresses.ForeColor = System.Drawing.Color.Orange;
      this.gbxIpAdresses.Name = "gbxIpAdresses";
      this.gbxIpAdresses.TabStop = false;
      this.gbxIpAdresses.Text = "Adresse IP";
      // 
      // chkLbxCards
      // 
      this.chkLbxCards.CheckOnClick = true;
      this.chkLbxCards.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chkLbxCards.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.chkLbxCards.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkLbxCards.Name = "chkLbxCards";
      this.chkLbxCards.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLbxCards_ItemCheck);
      // 
      // uctIpAdresses
      // 
      this.Controls.Add(this.gbxIpAdresses);
      this.Name = "uctIpAdresses";
      this.Size = new System.Drawing.Size(396, 173);
      this.Load += new System.EventHandler(this.uctIpAdresses_Load);
      this.gbxIpAdresses.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>The card names (as the preference stores them) with their IPv4 address.</summary>
    private class CardItem
    {
      /// <summary>
      /// Name is what the preference stores and what LoadCards compares against; Address is only
      /// shown in the label.
      /// </summary>
      public string Name;
      public string Address;

      public override string ToString()
      {
        return string.IsNullOrEmpty(Address) ? Name : Name + " (" + Address + ")";
      }
    }

    private void uctIpAdresses_Load(object sender, EventArgs e)
    {
      try
      {
        gbxIpAdresses.ForeColor = OBSConst.gbxForeColor;
        gbxIpAdresses.Text = I18n._("uctIpAdresses.msg.SelectIpAdress");
        LoadCards();
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>Lists the cards that are up and checks the one in the preferences.</summary>
    public void LoadCards()
    {
      _updating = true;
      try
      {
        chkLbxCards.Items.Clear();
        string chosen = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_NAMECARTE_IP);
        foreach (string name in Utils.GetInterfacesReseaux())
        {
          CardItem item = new CardItem { Name = name, Address = GetAddress(name) };
          int index = chkLbxCards.Items.Add(item);
          // This is an exact, case-sensitive match, so a stored name that is no longer among the
          // cards leaves nothing checked and SaveConfig will ask for a choice.
          if (name == chosen)
          {
            chkLbxCards.SetItemChecked(index, true);
          }
        }
      }
      finally
      {
        _updating = false;
      }
    }

    private static string GetAddress(string cardName)
    {
      try
      {
        // Looks the card up by NetworkInterface.Name and takes its first IPv4 unicast address; a
        // missing card or any exception gives null, which only drops the address from the label.
        NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name == cardName);
        if (card == null) return null;
        UnicastIPAddressInformation address = card.GetIPProperties().UnicastAddresses
          .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
        return address == null ? null : address.Address.ToString();
      }
      catch (Exception)
      {
        return null;
      }
    }

    private void chkLbxCards_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // ItemCheck fires before the state changes; unchecks pass through untouched, so the list can
      // end with no card checked.
      if (_updating || e.NewValue != CheckState.Checked) return;
      // Only one card: checking one unchecks the others.
      _updating = true;
      try
      {
        for (int i = 0; i < chkLbxCards.Items.Count; i++)
        {
          if (i != e.Index) chkLbxCards.SetItemChecked(i, false);
        }
      }
      finally
      {
        _updating = false;
      }
    }

    /// <summary>True when a card is checked.</summary>
    public bool CheckedNameCarteIp()
    {
      return chkLbxCards.CheckedItems.Count > 0;
    }

    /// <summary>
    /// Stores the checked card in the preferences; with none checked, asks for one and returns false.
    /// </summary>
    public bool SaveConfig()
    {
      try
      {
        if (!CheckedNameCarteIp())
        {
          MessageBox.Show(I18n._("uctIpAdresses.msg.SelectIpAdress"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        // The single-choice handler leaves at most one item checked, so index 0 is the chosen
        // card; its Name, not its address, is stored.
        PreferencesManager.SetAttributeValue(OBSConst.PREF_NAMECARTE_IP, ((CardItem)chkLbxCards.CheckedItems[0]).Name);
        return true;
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        return false;
      }
    }
  }
}
