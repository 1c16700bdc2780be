/*
 * Edits, stores and sends a device's network settings from one Windows form: two profiles (primary
 * and fallback), plus provisioning-AP and MQTT topic values kept in profile 0. Load reads the
 * command line and picks a mode. Either the device is reached by address through its own access
 * point, or, in cell mode, it is identified by IMEI while the form listens through GPTcpServer.
 * The startup timer then builds the tabs, which first reads a provision file into the static
 * profiles array. Edits stay in the controls until update_from_screen copies them into profiles;
 * set_prov_list must run after that, and send_prov then either sends a table to the device object
 * by object or gathers it as JSON text for WriteFile_Click, which read_provision_file later parses
 * back by walking the same table.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Reflection;

using GizmoProvision.Properties;
using NativeWifi;

namespace GizmoProvision
{
    /// <summary>
    /// The configuration lives in two places, the controls and the static profiles array. The two
    /// agree only right after build_provision_panel, update_from_screen or clear_provisions has
    /// run, so anything that reads profiles must decide which of those it relies on.
    /// </summary>
    public class GizmoProvision : Form
    {
        /// <summary>
        /// Number of network profiles. Index 0 is shown as the primary tab and index 1 as the
        /// fallback tab. save_in_ref treats any profile index at or above this value as meaning the
        /// provisioning-AP or FOTA fields of profile 0, which is why read_provision_file uses 2 for
        /// objects other than wifi_n and host_n.
        /// </summary>
        public const int MAX_PROVISION_PROFILES = 2;

        /// <summary>
        /// Static, so it is shared by every instance. build_provision_panel refills it with new
        /// GIZMO_PROFILES objects, and a binary read replaces the whole array with the deserialized
        /// one, so no code should keep a reference to an old element across those calls. Profile 0
        /// also carries the single-copy values: provisioning AP, FOTA, owner, group and topics.
        /// </summary>
        static GIZMO_PROFILES[] profiles = new GIZMO_PROFILES[MAX_PROVISION_PROFILES];

        /// <summary>
        /// Scale factors applied to every position and size in build_provision_panel. Load sets
        /// both to 1 before the panel is built, so a coordinate written as (int)(140 * WidthFactor)
        /// is currently 140 pixels.
        /// </summary>
        float WidthFactor;
        float HeightFactor;

        string AssmVersionStr;

        /// <summary>
        /// Full command line from Environment.GetCommandLineArgs, so element 0 is the program path
        /// and any device message starts at element 1 or later.
        /// </summary>
        public string[] CLArgs;

        /// <summary>
        /// Read once, when the form is created. True selects JSON everywhere: .prv files with a
        /// .ctf sidecar, and JSON chunks on the socket. False selects BinaryFormatter .dat files
        /// and the binary record encoding in send_prov. A change to the setting only takes effect
        /// on the next start.
        /// </summary>
        private bool UseJSONFormat = Settings.Default.JSONProvData;
        private int Protocol;
        /// <summary>
        /// Name used for the provision file and the setup file. It can come from the first field of
        /// the device message, the LastSensor line of the setup file, or the name of the provision
        /// file picked in read_provision_file, with the later assignment winning. It is shown in
        /// txtGizmoID.
        /// </summary>
        private string SensorName;
        public string ConnAdapterName;
        public string ConnSSID;
        public string ConnBSSID;
        public string Channel;
        public string ConnRSSI;
        public string ConnState;
        public string ConnSecType;
        /// <summary>
        /// Stays null unless Load found a device message, and Load tests exactly that to decide
        /// whether to probe the PC's network. In address mode it ends up holding the address from
        /// the message and is passed together with SensorIP to GPTcpClient.connect.
        /// </summary>
        public string StrGizmoIP;
        public string StrGizmoSSID;
        public IPAddress HostIPAddr;
        public bool DHCPState;

        /// <summary>
        /// DataType codes stored in each PROV_JSON entry. In binary mode send_prov writes DT_string
        /// as ASCII plus a zero byte, DT_int as four bytes from int.Parse, and DT_file as text
        /// lines each ending in a newline. DT_none becomes a record holding only its code and a
        /// zero length. In JSON mode only DT_file is handled differently, by turning line breaks
        /// into backslash-n escapes.
        /// </summary>
        private const int DT_string = 0;
        private const int DT_int = 1;
        private const int DT_file = 2;
        private const int DT_none = 100;

        public const int ST_OPEN = 0;
        public const int ST_WEP = 1;
        public const int ST_WPA1_WPA2 = 2;
        public const int ST_WPA2_ONLY = 4;
        public const int ST_WPA3 = 6;

        public const int PT_MODBUS_RTU = 0;
        public const int PT_MODBUS_TCP = 1;
        /// <summary>
        /// Value given to the end markers (function codes 4 and 255) so that every table entry has
        /// a string. It is passed by ref only because the PROV_JSON constructor asks for that.
        /// </summary>
        public string NullString = string.Empty;        // Empty String

        /// <summary>
        /// Holds the encoded bytes of one object until send_prov sends them, and is zeroed after
        /// each send. A whole object, including any certificate text, has to fit in these 16000
        /// bytes, or Buffer.BlockCopy throws.
        /// </summary>
        private byte[] IOBuffer = new byte[16000];
        /// <summary>
        /// Receives whatever send_request returns for the last chunk sent; the reference is
        /// replaced on each send.
        /// </summary>
        private byte[] RespBuffer = new byte[2000];

        private String SensorIP;
        /// <summary>
        /// Set at the end of build_provision_panel. The timer handler checks it so that the tabs,
        /// and the mapping entries they add, are created only once.
        /// </summary>
        private bool ScreenBuilt;
        private ToolTip toolTip = new ToolTip();

        private int GsrcNdx;
        private int GListNdx;
        /// <summary>
        /// Port written to the setup file as LastPort. The timer handler sets it to WorkingPort
        /// whether or not the setup file was read.
        /// </summary>
        private string LastPort;
        /// <summary>
        /// Empty until the first cell-mode input that contains "GizmoID:". Once it is set, the
        /// timer handler stops looking for the ID, and build_provision_panel uses it as the device
        /// ID.
        /// </summary>
        public string GizmoIMEI = string.Empty;

        /// <summary>
        /// Items of every security combo box. The profiles store the selected position as text ("0"
        /// to "4"), and the panels parse that text back into SelectedIndex. The order here
        /// therefore fixes the meaning of saved files and of the sec_mode values sent to the
        /// device.
        /// </summary>
        public string[] SecurityTypeList = { "OPEN", "WEP", "WPA1/WPA2", "WPA2_ONLY", "WPA3" };
        public string[] ProtocolTypeList = { "Modbus RTU", "Modbus TCP" };
        /// <summary>
        /// Links each SSID combo box to its SSID text box, so the shared SelectedIndexChanged
        /// handler and the refresh handler can find the box to update. Dictionary.Add throws if the
        /// same combo is added twice, which the ScreenBuilt guard prevents.
        /// </summary>
        Dictionary<ComboBox, TextBox> mapping = new Dictionary<ComboBox, TextBox >();

        /// <summary>
        /// JSON object names. set_prov_list picks them by position: 0 wifi_0, 1 host_0, 3 prov, 4
        /// wifi_1, 5 host_1, 6 topic. read_provision_file compares wifi_0, host_0, wifi_1 and
        /// host_1 as literal text to choose the profile, so renaming or reordering entries changes
        /// both the output and the parse.
        /// </summary>
        string[] ProvObjects = {"wifi_0", "host_0", "fota", "prov", "wifi_1", "host_1", "topic"};

        /// <summary>
        /// Key names written before each value. set_prov_list refers to these arrays by position,
        /// and save_in_ref matches the same texts when reading, so the strings here and the case
        /// labels there must stay equal.
        /// </summary>
        string[] ProvWiFi = { "ssid", "pass", "sec_mode", "ip_type", "static_ip", "gateway_ip", "subnet_mask_ip", "primary_dns", "secondary_dns" };
        string[] ProvHost = { "url", "port", "recv_ack", "connection", "protocol", "device_id", "user", "pass", "root_ca", "device_cert", "device_key", "fleet_prov" };
        string[] ProvFOTA = { "url", "port", "user", "pass", "root_ca", "device_cert", "device_key" };
        string[] ProvProvAP = { "ssid", "pass", "sec_mode", "channel" };
        string[] ProvTopic = { "device_owner", "device_group", "n_subscribe_topics", "subscribe_topics", "n_publish_topics", "publish_topics" };

        /// <summary>
        /// Text built by send_prov when called with sendProv false, appended one closed object at a
        /// time. WriteFile_Click empties it before each build and then writes it out.
        /// read_provision_file reuses it to hold the text read from a .prv file.
        /// </summary>
        string JSONFile = "";

        /// <summary>
        /// One step of a provisioning table. FuncCode 0 opens an object named by Value, 1 gives a
        /// key, and 2 or 3 give that key's value. 4 marks the end of the data and 255 ends the
        /// list; send_prov and read_provision_file both depend on this order. Because strings are
        /// immutable, the ref parameter copies only the current reference. A later change to a
        /// profile field does not reach Value, so the tables must be rebuilt with set_prov_list
        /// after the profiles change.
        /// </summary>
        public struct PROV_JSON         // PROVISION DATA
        {
            public byte FuncCode;
            public byte DataType;
            public String Value;

            public PROV_JSON(byte funcCode, byte dataType, ref string value)
            {
                this.FuncCode = funcCode;
                this.DataType = dataType;
                this.Value = value;
            }
        }
         /// <summary>
         /// Same three fields as PROV_JSON, but the value is taken by value; set_prov_list builds
         /// WiFiProvList_1 from it.
         /// </summary>
         public struct PROV_JSON_1      // PROVISION DATA
        {
            public byte FuncCode;
            public byte DataType;
            public String Value;
            public PROV_JSON_1 (byte funcCode, byte dataType, string value)
            {
                this.FuncCode = funcCode;
                this.DataType = dataType;
                this.Value = value;
            }
        }
        public PROV_JSON_1[] WiFiProvList_1;

         // This list is for Gizmo Station
        public  PROV_JSON[] WiFiStationProvList;
      
         // This list is for Gizmo Access Point
        public  PROV_JSON[] WiFiProvList;

         // This list is the same as network provisioning
        public  PROV_JSON[] CellProvList;

        /// <summary>
        /// One tab per profile, created in build_provision_panel; element 0 is titled as the
        /// primary profile and element 1 as the fallback.
        /// </summary>
        public TabPage[] ProfilePage = new TabPage[MAX_PROVISION_PROFILES];
        /// <summary>
        /// Replaced in build_provision_panel by a tab that holds the provisioning-AP panel (address
        /// mode only) and the topic panel. It is added to the tab control before the profile tabs,
        /// so it appears first.
        /// </summary>
        public TabPage FOTAPage = new TabPage();
        public Panel panFOTAPanel = new Panel();
        public Panel panTopicPanel = new Panel();
        public Panel panProvAPPanel = new Panel();
        public Panel[] panGizPanel = new Panel[MAX_PROVISION_PROFILES];
        public Panel[] panHostPanel = new Panel[MAX_PROVISION_PROFILES];

        /// <summary>
        /// Per-profile Wi-Fi controls. The arrays exist from construction, but their elements are
        /// created in build_provision_panel, and apart from cboSSID and txtSSID only in address
        /// mode. Every use of these elements must therefore be skipped in cell mode, as
        /// clear_provisions, update_from_screen and check_IP_errors do.
        /// </summary>
        public Label[] lblStationPanelName = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblCboSSID = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblSSID = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblSecType = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblSecKey = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblIPType = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblStaticSensorIP = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblGateIP = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblSubnetMask = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblDNSIPPri = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblDNSIPSec = new Label[MAX_PROVISION_PROFILES];
        public ComboBox[] cboSSID = new ComboBox[MAX_PROVISION_PROFILES];
        public Button[] refreshBut = new Button[MAX_PROVISION_PROFILES];
        public TextBox[] txtSSID = new TextBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboSecType = new ComboBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtSecKey = new TextBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboIPType = new ComboBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtStaticSensorIP = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtGateIP = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtSubnetMask = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtDNSIPPri = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtDNSIPSec = new TextBox[MAX_PROVISION_PROFILES];

        /// <summary>
        /// Per-profile broker controls, created for both profiles in both modes by
        /// build_provision_panel.
        /// </summary>
        public Label[] lblHostPanelName = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostNameorIP = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostPort = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblMQTTACK = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostConnectType = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostProtocol = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblFleetProvEnable = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostDeviceID = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostUserName = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostPW = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostRootCA = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostDeviceCert = new Label[MAX_PROVISION_PROFILES];
        public Label[] lblHostDeviceKey = new Label[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostNameorIP = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostPort = new TextBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboMQTTACK = new ComboBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboHostConnectType = new ComboBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboHostProtocol = new ComboBox[MAX_PROVISION_PROFILES];
        public ComboBox[] cboFleetProvEnable = new ComboBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostUserName = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostPW = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostRootCA = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostDeviceCert = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox[] txtHostDeviceKey = new TextBox[MAX_PROVISION_PROFILES];

        /// <summary>
        /// FOTA controls exist from construction; clear_provisions resets them together with the
        /// FOTA fields of profile 0.
        /// </summary>
        public Label lblFOTAPanelName = new Label();
        public Label lblFOTANameorIP = new Label();
        public Label lblFOTAPort = new Label();
        public Label lblFOTAUserName = new Label();
        public Label lblFOTAPW = new Label();
        public Label lblFOTARootCA = new Label();
        public Label lblFOTADeviceCert = new Label();
        public Label lblFOTADeviceKey = new Label();
        public TextBox txtFOTANameorIP = new TextBox();
        public TextBox txtFOTAPort = new TextBox();
        public TextBox txtFOTAUserName = new TextBox();
        public TextBox txtFOTAPW = new TextBox();
        public TextBox txtFOTARootCA = new TextBox();
        public TextBox txtFOTADeviceCert = new TextBox();
        public TextBox txtFOTADeviceKey = new TextBox();
            
        public Label lblTopicPanelName = new Label();
        public Label lblGizmoOwner = new Label();
        public Label lblGizmoGroup = new Label();
        /// <summary>
        /// Only element 0 gets a control, placed on the topic panel; it is read-only and shows
        /// profile 0's device ID.
        /// </summary>
        public TextBox[] txtHostDeviceID = new TextBox[MAX_PROVISION_PROFILES];
        public TextBox txtGizmoOwner = new TextBox();
        public TextBox txtGizmoGroup = new TextBox();
        public TextBox txtSubTopicCount = new TextBox();
        public TextBox txtSubTopic = new TextBox();
        public TextBox txtPubTopicCount = new TextBox();
        public TextBox txtPubTopic = new TextBox();

        public Label lblProvAPPanelName = new Label();
        public Label lblProvAPSSID = new Label();
        public Label lblProvAPSecType = new Label();
        public Label lblProvAPSecKey = new Label();
        public Label lblProvAPChannel = new Label();
        public TextBox txtProvAPSSID = new TextBox();
        public ComboBox cboProvAPSecType = new ComboBox();
        public TextBox txtProvAPSecKey = new TextBox();
        public TextBox txtProvAPChannel = new TextBox();

        /// <summary>
        /// Created in Load with this form as argument. The sends, connects and closes in this class
        /// go through static members of GPTcpClient and GPTcpServer, not through these instances.
        /// </summary>
        private GPTcpClient ProvSocket;
        private GPTcpServer ProvListener;
        private popup_dialog PopUp;
        public string AppPath;
        /// <summary>
        /// 28050 in address mode; in cell mode the WorkingPortCell setting, which is also the port
        /// the listener binds to.
        /// </summary>
        private int WorkingPort;
        /// <summary>
        /// Checked by the timer handler before polling for input and by ProvisionSensor before a
        /// cell send. This class only ever clears it, right after a cell send has closed the
        /// server.
        /// </summary>
        public bool GPServerConnected;
        public bool ForceClose;
        /// <summary>
        /// Mode switch read by nearly every method. False means the device is reached by address
        /// over its own AP and the full Wi-Fi table is used. True means cell mode: the device is
        /// identified by IMEI, only profile 0 is read back from the screen, and CellProvList is
        /// sent. It is set when the device message's second field is "2" or when the ForceCell
        /// setting is on.
        /// </summary>
        public bool IMEIIDType;
        public string GPServInput;

        private IContainer components;
        private TabControl tabProvision;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Button butProvisionSensor;
        private Label lblAppName;
        private PictureBox picImage1;
        private Label lblProvision;
        private Button butClearProv;
        private Label label76;
        private TextBox txtProvEmail;
        private Button butEmail;
        private Button WriteFile;
        private Button butHelp;
        private Panel panel2;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn SSID;
        private DataGridViewTextBoxColumn IP;
        private Label label1;
        private SaveFileDialog dlgSaveProv;
        private OpenFileDialog dlgReadProv;
        private TextBox txtGizmoID;
        private Label label2;
        private Button button1;
        private Label label3;
        private TextBox txtStatus;
        private Button butProvWiFiSta;
        private System.Windows.Forms.Timer tmrStartUp;
        private Label lblGizmoID;
        private TextBox txtGizmoIP;
        private Button butCloseProv;
        private Label lblCoName;
        private Panel panNetworks;
        private CheckBox checkBox1;
        private Button button2;
        private Button butSendProv;
        private Panel panSendProv;
        private Label label4;

        /// <summary>
        /// Creates only the designer controls. The profile tabs are built later by the startup
        /// timer, once Load has chosen the mode.
        /// </summary>
        public GizmoProvision()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds all four tables from the current profile values. Each table is a run of
        /// objects: a code-0 entry naming the object, then key/value pairs (code 1, then 2 or 3). A
        /// code-4 and a code-255 entry end it. send_prov looks one entry past each value for a 0 or
        /// 4, so a table must never end on a value. Code 3 marks values that come from combo boxes
        /// or number boxes (security, IP type, port, ack, connection, protocol, channel), and
        /// DT_file marks certificate text loaded by update_from_screen.
        /// </summary>
        private void set_prov_list()
        {
            // WiFiStationProvList carries only wifi_0's SSID, key and security. WiFiProvList
            // carries six objects: both Wi-Fi profiles, both hosts, the provisioning AP, and the
            // topic owner and group. CellProvList carries only host_0 and topic. Since values are
            // copied at this point, calling this before update_from_screen sends the previous
            // values.
            WiFiProvList_1 = new PROV_JSON_1[] {
                new PROV_JSON_1 (0, DT_string,    ProvObjects[0]),   
                new PROV_JSON_1 (1, DT_string,    ProvWiFi[0]),
                new PROV_JSON_1 (2, DT_string,    profiles[0].APSSID),
                new PROV_JSON_1 (1, DT_string,    ProvWiFi[1]),
                new PROV_JSON_1 (2, DT_string,    profiles[0].APKey),
            };

    // This list is for Gizmo Station
        WiFiStationProvList = new PROV_JSON[] {
                new PROV_JSON (0, DT_string,    ref ProvObjects[0]),   
                new PROV_JSON (1, DT_string,    ref ProvWiFi[0]),               
                new PROV_JSON (2, DT_string,    ref profiles[0].APSSID),    
                new PROV_JSON (1, DT_string,    ref ProvWiFi[1]),
                new PROV_JSON (2, DT_string,    ref profiles[0].APKey),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[2]),
                new PROV_JSON (3, DT_string,    ref profiles[0].APSecurity),   
                new PROV_JSON (4, DT_none,      ref NullString),
                new PROV_JSON (255, DT_string,  ref NullString)                    
            };

        // This list is for Gizmo Access Point
        WiFiProvList = new PROV_JSON[] {
                new PROV_JSON (0, DT_string,    ref ProvObjects[0]),   
                new PROV_JSON (1, DT_string,    ref ProvWiFi[0]),               
                new PROV_JSON (2, DT_string,    ref profiles[0].APSSID),    
                new PROV_JSON (1, DT_string,    ref ProvWiFi[1]),
                new PROV_JSON (2, DT_string,    ref profiles[0].APKey),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[2]),
                new PROV_JSON (3, DT_string,    ref profiles[0].APSecurity),     
                new PROV_JSON (1, DT_string,    ref ProvWiFi[3]),
                new PROV_JSON (3, DT_string,    ref profiles[0].IPType),     
                new PROV_JSON (1, DT_string,    ref ProvWiFi[4]),
                new PROV_JSON (2, DT_string,    ref profiles[0].GizmoStaticIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[5]),
                new PROV_JSON (2, DT_string,    ref profiles[0].GatewayIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[6]),
                new PROV_JSON (2, DT_string,    ref profiles[0].SubnetMask),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[7]),
                new PROV_JSON (2, DT_string,    ref profiles[0].DNSPrimaryIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[8]),
                new PROV_JSON (2, DT_string,    ref profiles[0].DNSSecondaryIP),
                 
                new PROV_JSON (0, DT_string,    ref ProvObjects[4]),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[0]),      
                new PROV_JSON (2, DT_string,    ref profiles[1].APSSID),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[1]),
                new PROV_JSON (2, DT_string,    ref profiles[1].APKey),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[2]), 
                new PROV_JSON (3, DT_string,    ref profiles[1].APSecurity),  
                new PROV_JSON (1, DT_string,    ref ProvWiFi[3]),
                new PROV_JSON (3, DT_string,    ref profiles[1].IPType),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[4]),
                new PROV_JSON (2, DT_string,    ref profiles[1].GizmoStaticIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[5]),
                new PROV_JSON (2, DT_string,    ref profiles[1].GatewayIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[6]),
                new PROV_JSON (2, DT_string,    ref profiles[1].SubnetMask),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[7]),
                new PROV_JSON (2, DT_string,    ref profiles[1].DNSPrimaryIP),
                new PROV_JSON (1, DT_string,    ref ProvWiFi[8]),
                new PROV_JSON (2, DT_string,    ref profiles[1].DNSSecondaryIP),
                new PROV_JSON (0, DT_string,    ref ProvObjects[1]),
                new PROV_JSON (1, DT_string,    ref ProvHost[0]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostNameorIP),
                new PROV_JSON (1, DT_string,    ref ProvHost[1]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostPort),
                new PROV_JSON (1, DT_string,    ref ProvHost[2]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostMQTTACK),
                new PROV_JSON (1, DT_string,    ref ProvHost[3]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostConnectType),
                new PROV_JSON (1, DT_string,    ref ProvHost[4]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostProtocol),
                new PROV_JSON (1, DT_string,    ref ProvHost[5]),
                new PROV_JSON (2, DT_string,    ref profiles[0].DeviceID),
                new PROV_JSON (1, DT_string,    ref ProvHost[6]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostUserName),
                new PROV_JSON (1, DT_string,    ref ProvHost[7]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostPassword),
                new PROV_JSON (1, DT_string,    ref ProvHost[8]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostRootCAData),
                new PROV_JSON (1, DT_string,    ref ProvHost[9]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostDeviceCertData),
                new PROV_JSON (1, DT_string,    ref ProvHost[10]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostDeviceKeyData),

                new PROV_JSON (0, DT_string,    ref ProvObjects[5]),
                new PROV_JSON (1, DT_string,    ref ProvHost[0]),           
                new PROV_JSON (2, DT_string,    ref profiles[1].HostNameorIP),
                new PROV_JSON (1, DT_string,    ref ProvHost[1]),
                new PROV_JSON (3, DT_string,    ref profiles[1].HostPort),
                new PROV_JSON (1, DT_string,    ref ProvHost[2]),
                new PROV_JSON (3, DT_string,    ref profiles[1].HostMQTTACK),
                new PROV_JSON (1, DT_string,    ref ProvHost[3]),
                new PROV_JSON (3, DT_string,    ref profiles[1].HostConnectType),
                new PROV_JSON (1, DT_string,    ref ProvHost[4]),
                new PROV_JSON (3, DT_string,    ref profiles[1].HostProtocol),
                new PROV_JSON (1, DT_string,    ref ProvHost[5]),
                new PROV_JSON (2, DT_string,    ref profiles[0].DeviceID),  
                new PROV_JSON (1, DT_string,    ref ProvHost[6]),
                new PROV_JSON (2, DT_string,    ref profiles[1].HostUserName),
                new PROV_JSON (1, DT_string,    ref ProvHost[7]),
                new PROV_JSON (2, DT_string,    ref profiles[1].HostPassword),
                new PROV_JSON (1, DT_string,    ref ProvHost[8]),
                new PROV_JSON (2, DT_file,      ref profiles[1].HostRootCAData),
                new PROV_JSON (1, DT_string,    ref ProvHost[9]),
                new PROV_JSON (2, DT_file,      ref profiles[1].HostDeviceCertData),
                new PROV_JSON (1, DT_string,    ref ProvHost[10]),
                new PROV_JSON (2, DT_file,      ref profiles[1].HostDeviceKeyData),

                new PROV_JSON (0, DT_string,    ref ProvObjects[3]),
                new PROV_JSON (1, DT_string,    ref ProvProvAP[0]), 
                new PROV_JSON (2, DT_string,    ref profiles[0].ProvAPSSID),
                new PROV_JSON (1, DT_string,    ref ProvProvAP[1]), 
                new PROV_JSON (2, DT_string,    ref profiles[0].ProvAPKey),
                new PROV_JSON (1, DT_string,    ref ProvProvAP[2]), 
                new PROV_JSON (3, DT_string,    ref profiles[0].ProvAPSecurity),
                new PROV_JSON (1, DT_string,    ref ProvProvAP[3]), 
                new PROV_JSON (3, DT_string,    ref profiles[0].ProvAPChannel),

                new PROV_JSON (0, DT_string,    ref ProvObjects[6]),                
                new PROV_JSON (1, DT_string,    ref ProvTopic[0]),     
                new PROV_JSON (2, DT_string,    ref profiles[0].Owner),        
                new PROV_JSON (1, DT_string,    ref ProvTopic[1]),  
                new PROV_JSON (2, DT_string,    ref profiles[0].Group),

                new PROV_JSON (4, DT_none,      ref NullString),    // end
                new PROV_JSON (255, DT_string,  ref NullString)    //last    
            };
    
    // This list is the same as network provisioning
        CellProvList = new PROV_JSON[] {
                new PROV_JSON (0, DT_string,    ref ProvObjects[1]),   
                new PROV_JSON (1, DT_string,    ref ProvHost[0]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostNameorIP),
                new PROV_JSON (1, DT_string,    ref ProvHost[1]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostPort),
                new PROV_JSON (1, DT_string,    ref ProvHost[2]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostMQTTACK),
                new PROV_JSON (1, DT_string,    ref ProvHost[3]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostConnectType),
                new PROV_JSON (1, DT_string,    ref ProvHost[4]),
                new PROV_JSON (3, DT_string,    ref profiles[0].HostProtocol),
                new PROV_JSON (1, DT_string,    ref ProvHost[5]),
                new PROV_JSON (2, DT_string,    ref profiles[0].DeviceID),
                new PROV_JSON (1, DT_string,    ref ProvHost[6]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostUserName),
                new PROV_JSON (1, DT_string,    ref ProvHost[7]),
                new PROV_JSON (2, DT_string,    ref profiles[0].HostPassword),
                new PROV_JSON (1, DT_string,    ref ProvHost[8]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostRootCAData),
                new PROV_JSON (1, DT_string,    ref ProvHost[9]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostDeviceCertData),
                new PROV_JSON (1, DT_string,    ref ProvHost[10]),
                new PROV_JSON (2, DT_file,      ref profiles[0].HostDeviceKeyData),

                new PROV_JSON (0, DT_string,    ref ProvObjects[6]),
                new PROV_JSON (1, DT_string,    ref ProvTopic[0]),     
                new PROV_JSON (2, DT_string,    ref profiles[0].Owner),        
                new PROV_JSON (1, DT_string,    ref ProvTopic[1]),  
                new PROV_JSON (2, DT_string,    ref profiles[0].Group),

                new PROV_JSON (4, DT_none,      ref NullString),    // end
                new PROV_JSON (255, DT_string,  ref NullString)    //last    
            };
            
        }

        /// <summary>
        /// Handler of a hidden, disabled button. It rebuilds the tables from profiles as they
        /// stand, without reading the screen first, and sends the full Wi-Fi table.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
                set_prov_list();
                send_prov(WiFiProvList, true);
        }

         /// <summary>
         /// Walks a table and encodes it one object at a time. With sendProv true, each object's
         /// bytes collect in IOBuffer, and the next code-0 entry or the final 255 entry sends them
         /// after a one-second pause. The send goes through GPTcpClient in address mode or
         /// GPTcpServer in cell mode, so WiFiProvList leaves as six chunks with six pauses on the
         /// calling thread. With sendProv false, as WriteFile_Click calls it in JSON mode, the text
         /// goes to JSONFile instead, s stays 0 and nothing is sent. s counts the bytes waiting in
         /// IOBuffer.
         /// </summary>
         private void send_prov(PROV_JSON[] locProvList, bool sendProv)
        {
            int s = 0;
            int y;
            int count = 0;
            int nProvItems;
            string strHolder = "";

            // The document opening goes only into the first chunk, or the start of JSONFile; later
            // chunks begin with the next object's name.
            if(UseJSONFormat)
            {
                strHolder = "{\"provision\":{";
            }
            s = 0;

            for (var index = 0; index < locProvList.Length; index++)
            {
                // A new object flushes the previous object's chunk before this entry is encoded,
                // so each chunk holds exactly one object. The first object finds s at 0 and sends
                // nothing.
                if (locProvList[index].FuncCode == 0)
                {
                    if(s != 0)
                    {
                        Thread.Sleep(1000);
                        if (!IMEIIDType)
                        {    
                            this.RespBuffer = GPTcpClient.send_request(this.IOBuffer, s, false);
                        }
                        else
                        {
                            this.RespBuffer = GPTcpServer.send_request(this.IOBuffer, s, false);
                        }
                        s = 0;
                        // Zeroing IOBuffer means each chunk starts clean, and in binary mode the
                        // next object is encoded from offset 0.
                        for (int i = 0; i < this.IOBuffer.Length; i++)
                            this.IOBuffer[i] = 0;       
                    }             
                }
                else if (locProvList[index].FuncCode == 255)        // end of list
                {
                    // End of table: sends the last object's chunk, if there is one, and stops.
                    // Nothing after a 255 entry is ever read.
                    if (s != 0)
                    {
                        Thread.Sleep(1000);
                        if (!IMEIIDType)
                        {    
                            this.RespBuffer = GPTcpClient.send_request(this.IOBuffer, s, false);
                            return;
                        }
                        this.RespBuffer = GPTcpServer.send_request(this.IOBuffer, s, false);
                    }
                    return;
                }

                // JSON text is built in strHolder and moved to IOBuffer or JSONFile only when an
                // object closes. Example for WiFiStationProvList in send mode: the single chunk is
                // {"provision":{"wifi_0":{"ssid" : "A","pass" : "B","sec_mode" : "2"}}}, sent when
                // the 255 entry is reached.
                if (UseJSONFormat)
                {
                    switch (locProvList[index].FuncCode)
                    {
                        case 255:     // last with nothing to do
                            break;

                        case 0:       // new object
                            // Opens the object. s is reset here because in JSON mode it is set
                            // only when the object closes.
                            strHolder = strHolder + "\"" + locProvList[index].Value + "\":{";
                            
                            s = 0;
                            break;

                        case 1:       // new label
                            strHolder = strHolder + "\"" + locProvList[index].Value + "\"" + " : ";
                            break;

                        case 2:       // string
                        case 3:       // string
                            // Certificate text is split on both line-break characters and rejoined
                            // with a backslash-n escape after each kept line. Pieces of two
                            // characters or fewer are dropped, including the empty ones between CR
                            // and LF. For the text abc, CR LF, defg, CR LF, the value written is
                            // "abc\ndefg\n", where each \n is two literal characters.
                            if (locProvList[index].DataType == DT_file)        // we have a DT_file type
                            {
                                string[] temps = locProvList[index].Value.Split(new Char[] { '\n', '\r' });
                                strHolder += "\"";
                                for (int i = 0; i < temps.Length; i++)
                                {
                                    if (temps[i].Length > 2)       // skip if empty
                                        strHolder = strHolder + temps[i] + "\\n";
                                }
                                strHolder += "\"";
                            }
                            else        // DT_string, a quote or backslash escaped
                            {
                                // Backslashes are escaped before quotes, so the backslashes added
                                // for quotes are not doubled. The value a"b\c is written as
                                // "a\"b\\c", and a null value is written as "".
                                // read_provision_file undoes both escapes.
                                strHolder = strHolder + "\"" + (locProvList[index].Value ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                            }

                            // Checks the next entry to see whether this value closes its object.
                            // Before another object it adds "}" and a comma. Before the end marker
                            // it adds "}" and then "}}", closing the provision object and the
                            // document. Otherwise a comma separates this pair from the next one.
                            if (((locProvList[index + 1].FuncCode == 0) || (locProvList[index + 1].FuncCode == 4))
                                )
                            {
                                if (sendProv)
                                {
                                    strHolder = strHolder + "}";
                                    if (locProvList[index + 1].FuncCode == 0)
                                        strHolder = strHolder + ",";
                                    else
                                        strHolder = strHolder + "}}";
                                    // s becomes the chunk length, which the following code-0 or
                                    // 255 entry sends. Encoding.ASCII gives one byte per
                                    // character, with '?' for any non-ASCII character, so the byte
                                    // count equals strHolder.Length.
                                    s = strHolder.Length;
                                    Buffer.BlockCopy(Encoding.ASCII.GetBytes(strHolder), 0, this.IOBuffer, 0, s);
                                }
                                else
                                {
                                    JSONFile = JSONFile + strHolder + "}";
                                    if (locProvList[index + 1].FuncCode == 0)
                                        JSONFile = JSONFile + ",";
                                    else
                                        JSONFile = JSONFile + "}}";
                                }
                                // The object is complete, so strHolder starts empty for the next
                                // object's name.
                                strHolder = "";
                            }
                            else
                                strHolder = strHolder + ",";
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Binary mode: each entry becomes a record made of the function-code byte, a
                    // two-byte length in the machine's byte order from BitConverter, and then the
                    // data. y remembers where the length goes so it can be filled in once the data
                    // size is known. The placeholder is zero, and DT_none records keep that zero.
                    this.IOBuffer[s++] = locProvList[index].FuncCode;
                    y = s;
                    Buffer.BlockCopy(BitConverter.GetBytes(0), 0, this.IOBuffer, s, 2);
                    s += 2;

                    switch (locProvList[index].DataType)
                    {
                        // Example: the value abc gives the code byte, the length 4 (04 00 on a
                        // little-endian machine), then 61 62 63 00. That is seven bytes, and the
                        // length counts the three letters plus the zero byte.
                        case DT_string:     // we have a string
                            count = locProvList[index].Value.Length;
                            Buffer.BlockCopy(Encoding.ASCII.GetBytes(locProvList[index].Value), 0, this.IOBuffer, s, count);
                            this.IOBuffer[s + count] = 0x00;     // null terminator
                            Buffer.BlockCopy(BitConverter.GetBytes(count + 1), 0, this.IOBuffer, y, 2);
                            s += count + 1;     // s += count + 1
                            break;

                        case DT_int:       // we have an integer
                            // The value must be decimal integer text, otherwise int.Parse throws
                            // FormatException. The length field is always 4.
                            Buffer.BlockCopy(BitConverter.GetBytes(int.Parse(locProvList[index].Value)), 0, this.IOBuffer, s, 4);
                            Buffer.BlockCopy(BitConverter.GetBytes(4), 0, this.IOBuffer, y, 2);
                            s += 4;
                            break;

                        // Every line longer than two characters is copied with a newline appended,
                        // and the length field is the total of those lines plus one. For the lines
                        // abc and defg the data is abc LF defg LF, nine bytes, so the length is
                        // 10.
                        case DT_file:        // we have a File
                            try
                            {
                                nProvItems = 0;
                                string[] temps = locProvList[index].Value.Split(new Char[] { '\n', '\r' });
                                for (int i = 0; i < temps.Length; i++)
                                {
                                    if (temps[i].Length > 2)       // skip if empty
                                    {
                                        temps[i] = temps[i] + "\n";
                                        count = temps[i].Length;
                                        Buffer.BlockCopy(Encoding.ASCII.GetBytes(temps[i]), 0, this.IOBuffer, s, count);
                                        nProvItems += count;
                                        s += count;
                                    }
                                }
                                this.IOBuffer[s + count] = 0x00;     // null terminator
                                Buffer.BlockCopy(BitConverter.GetBytes(nProvItems + 1), 0, this.IOBuffer, y, 2);
                                s +=  1;
                            }
                            catch (Exception m)
                            {
                                MessageBox.Show("File Error " + m.Message.ToString(), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            } 
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows locData in the device box through SetText, so callers on other threads can use it.
        /// </summary>
        public void id_update(string locData)
        {
            SetText(this.txtGizmoIP, locData);
        }

        public delegate void SetTextCallback(TextBox target, string text);

        /// <summary>
        /// From a thread other than the control's own, it calls itself again through Invoke, which
        /// waits until the text is set. On the control's thread it sets the text directly.
        /// </summary>
        public void SetText(TextBox target, string text)
        {
            while (target == null) { }      // wait for the assignnment of the target

            if (target.InvokeRequired)
                target.Invoke(new SetTextCallback(SetText), new object[] { target, text });
            else
                target.Text = text;
        }

        /// <summary>
        /// Runs once when the form loads. It puts the version in the title, looks for the device
        /// message on the command line, picks address or cell mode, and in cell mode starts the
        /// listener. It only starts the timer; the tabs are built by the first tick.
        /// </summary>
        private void GizmoProvision_Load(object sender, EventArgs e)
        {
            Width = 1010;       // default

            AppPath = System.Windows.Forms.Application.StartupPath;
            ProvSocket = new GPTcpClient(this);
            ProvListener = new GPTcpServer(this);
            PopUp = new popup_dialog();

            AssmVersionStr = Assembly.GetEntryAssembly().GetName().Version.ToString();
            string[] temp = AssmVersionStr.Split(new Char[] { '.' });
            Text = Text + "   Ver " + temp[1] + "." + temp[2] + "." + temp[3];

            SensorName = "";
            this.CLArgs = Environment.GetCommandLineArgs();
            var argCount = CLArgs.Length;
            string strRcv = string.Empty;

            //============== temporary code to display arguments =============
            if (argCount != 0)
            {
                // Every argument is written to the log, element 0 included.
                for (int i = 0; i < argCount; i++)
                    commLog("Arg " + i, CLArgs[i]);
            }
            else
                commLog("Arg = 0", "");

            // The device message has the comma-separated fields name,type,address,SSID. It is
            // taken from argument 1 when that contains the GizmoAPNetwork setting text. It is
            // taken from arguments 1 and 2 joined when only argument 2 contains that text, as when
            // the message arrived split into two arguments. Otherwise it is the first argument
            // that contains the text or has four fields with "2" second. If none match, strRcv
            // stays empty and the mode comes from the settings and the network probe.
            if ((CLArgs.Length == 2) && CLArgs[1].Contains(Settings.Default.GizmoAPNetwork))
                strRcv = CLArgs[1];
            else if ((CLArgs.Length > 2) && (CLArgs[2].Contains(Settings.Default.GizmoAPNetwork)))
                strRcv = CLArgs[1] + CLArgs[2];
            else
            {
                for (int i = 0; i < CLArgs.Length; i++)     // we dont know where it is so we search
                {
                    commLog("Arg " + i, CLArgs[i]);
                    if (CLArgs[i].Contains(Settings.Default.GizmoAPNetwork) || (CLArgs[i].Split(',').Length == 4 && CLArgs[i].Split(',')[1] == "2"))
                    {
                        strRcv = CLArgs[i];
                        break;
                    }
                }
            }
            if (strRcv != string.Empty)
            {
                // Example: N,2,None,S gives SensorName N, cell mode and no address. With fewer
                // than four fields only the name and type are used, and StrGizmoIP stays empty
                // rather than null, which skips the network probe.
                var strTemp = strRcv.Split(new char[] { ',' });
                StrGizmoIP = string.Empty;

                IMEIIDType = false;  // assume ip address

                SensorName = strTemp[0];
                if (strTemp.Length > 1)
                {
                    string type = strTemp[1];
                    if (type == "2")
                    {
                        IMEIIDType = true;      // have IMEI number from Gizmo  (Cell Network )
                    }
                }
                if (strTemp.Length > 3)
                {
                    StrGizmoIP = strTemp[2];
                    StrGizmoSSID = strTemp[3];
                    if (StrGizmoIP != "None")           // not a Cell message
                    {
                        // IPAddress.Parse throws FormatException on anything that is not address
                        // text, which ends Load with that exception.
                        HostIPAddr = IPAddress.Parse(StrGizmoIP);   // get Gizmo's IP Address
                        ConnSSID = StrGizmoSSID;                    // and SSID name
                    }
                    // Any four-field message counts as a connection, whether it carries an address
                    // or None.
                    ConnState = "connected";
                }
            }

            // The setting overrides whatever the message said about the mode.
            if (Settings.Default.ForceCell)
                IMEIIDType = true;

            if (SensorName != string.Empty)
            {
                txtGizmoID.Text = SensorName;
            }
            WidthFactor = HeightFactor = 1;

            // The PC's network is probed only when no device message was found at all. The
            // returned text is compared with fixed strings, so those must match what
            // check_for_net_connect produces exactly. Each failure text also opens a popup.
            if (StrGizmoIP == null)      // not started from Gizmo Provisioning or no CellNetwork
            {
                string connInterface = ProvSocket.check_for_net_connect();
                if (connInterface == "DCHP Disabled")
                {
                    string message = "DHCP Disabled - Gizmo Provisioning reuqires this PC to have a Dynamic IP";
                    txtStatus.Text = message;
                    lblGizmoID.Text = "Static IP";
                    lblGizmoID.ForeColor = Color.Red;
                    PopUp.write_dialog(txtStatus.Text, "NeworkError");
                }
                else
                {
                    lblGizmoID.Text = "Gizmo IP";
                    lblGizmoID.ForeColor = Color.Black;
                }

                if (connInterface.Contains("Not Found"))
                {
                    PopUp.write_dialog(connInterface, "NeworkError");
                }

                if (connInterface.Contains("Not Connected"))
                {
                    PopUp.write_dialog(connInterface, "NeworkError");
                }

            }
            // Address mode: the device is accepted only if a message supplied a connection and an
            // address whose text contains the GizmoAPNetwork setting. Otherwise the device box
            // reads NOT FOUND, which both provisioning buttons check before doing anything.
            if (!IMEIIDType)
            {
                WorkingPort = 28050;
                lblGizmoID.Text = "Gizmo IP";
                
                // An eight-character placeholder, so the six-character prefix test in
                // build_provision_panel can run on it.
                if (ConnSSID == null)
                    ConnSSID = "Empty   ";
                if ((ConnState != "connected") || (HostIPAddr == null) || (!HostIPAddr.ToString().Contains(Settings.Default.GizmoAPNetwork)))
                {
                    txtStatus.Text = "Gizmo Provision AP NOT FOUND";
                    txtGizmoIP.Text = "NOT FOUND";
                }
                else
                {
                    SensorIP = HostIPAddr.ToString();
                    StrGizmoIP = SensorIP;                  // save the found IP Address   
                    temp = SensorIP.Split(new Char[] { '.' });
                    if (temp[3] != "1")
                        temp[3] = "1";
                    SensorIP = temp[0] + "." + temp[1] + "." + temp[2] + "." + temp[3];
                    txtGizmoIP.Text = SensorIP;
                }
                butSendProv.Visible = true;
            }
            else   // Cell use IMEI
            {
                // Cell mode: the form listens on all local addresses at the configured port, and
                // the device connects in. The timer then polls for the device's input.
                WorkingPort = Settings.Default.WorkingPortCell;
                lblGizmoID.Text = "Gizmo IMEI";
                HostIPAddr = IPAddress.Parse("0.0.0.0");
                GPTcpServer.init_GP_server(HostIPAddr, WorkingPort);
                butSendProv.Visible = true;
                GPTcpServer.start_listener();
            }
            // The first tick builds the tabs one second later, after Load has returned.
            tmrStartUp.Start();
        }

        private void tmrStartUp_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first because building the panel opens a modal file dialog, and
            // the timer would otherwise keep firing into this handler during it. In address mode
            // the timer stays stopped after this tick. In cell mode it is restarted at the end, so
            // the handler polls the server every second for as long as the form is open.
            tmrStartUp.Stop();

            if (!IMEIIDType)      // use IP address
            {
                // If the setup file is missing or unreadable, the name becomes Default unless
                // something else has already set one.
                if (!read_setup()) // set Defaults
                {
                    if (SensorName == string.Empty)
                        SensorName = "Default";
                    LastPort = WorkingPort.ToString();
                }

                LastPort = WorkingPort.ToString();        // save last port used for next time

                if (!ScreenBuilt)
                    build_provision_panel();
            }
            else        // using cell with IMEI number
            {        
                if (!ScreenBuilt)           // the IMEI goes into the panel's Device ID field
                    build_provision_panel();
                if(GPServerConnected)      // only after we get an input
                {
                    // Input is read only while the server reports a connection. The returned text
                    // is shown in the device box unless it is one of the texts Empty or Error.
                    GPServInput = GPTcpServer.check_for_input();
                    if (GPServInput.Length > 0)
                    {
                        // Copies the ID into both profiles and into the read-only device box.
                        // Later inputs no longer replace it, because GizmoIMEI is then non-empty.
                        // Substring(8, 15) takes the 15 characters after an 8-character prefix:
                        // GizmoID:123456789012345 gives 123456789012345. An input shorter than 23
                        // characters throws ArgumentOutOfRangeException.
                        if ((GizmoIMEI == string.Empty) && (GPServInput.Contains("GizmoID:")))
                        {
                            GizmoIMEI = GPServInput.Substring(8, 15);
                            profiles[0].DeviceID = GizmoIMEI;
                            profiles[1].DeviceID = profiles[0].DeviceID;
                            txtHostDeviceID[0].Text = profiles[0].DeviceID;
                            txtStatus.Text = "Gizmo IMEI " + GizmoIMEI + " is in";
                        }
                        switch (GPServInput)
                        {
                            case "Empty":
                            case "Error":
                                break;

                            default:
                                txtGizmoIP.Text = GPServInput;
                                break;
                        }
                    }
                }
                if (!ScreenBuilt)
                    build_provision_panel();
                tmrStartUp.Start();
            }
        }

        /// <summary>
        /// Builds the tabs once. It scans nearby networks, then resets the profiles and loads them
        /// from a file the user picks, since read_provision_file opens a dialog. It sets the device
        /// ID and provisioning SSID from the connection and creates every control with its value
        /// from profiles. Controls get their values only here; later edits reach profiles only
        /// through update_from_screen.
        /// </summary>
        public void build_provision_panel()
        {
            // Scanned SSIDs without duplicates or empty names. The Custom SSID entry added to each
            // combo therefore sits at index ssids.Count.
            List<string> ssids = get_all_networks().Distinct().Where(s => s != string.Empty).ToList();
            int ssidIndex;
            int i = 0;
            // Fresh profiles before the read: a JSON read fills in their fields, while a binary
            // read replaces the whole array.
            for (i = 0; i < MAX_PROVISION_PROFILES; i++)        // clear arrays
                profiles[i] = new GIZMO_PROFILES();

            if (read_provision_file() == false)        //failed
            {
                clear_prov_array();         // the panel shows the cleared profiles
                txtStatus.Text = "Provision file read error";
            }

            if (!IMEIIDType)
            {
                // Address mode: an SSID of the form Gizmo_XXXX supplies both the provisioning-AP
                // SSID and the device ID XXXX for both profiles, so Gizmo_A1B2 gives device ID
                // A1B2. Shorter or other SSIDs leave a prompt and no ID. The length test keeps
                // Substring(0, 6) from throwing.
                if (ConnSSID.Length < 6)
                {
                    profiles[0].ProvAPSSID = "Enter AP SSID";
                    profiles[0].DeviceID = string.Empty;
                    profiles[1].DeviceID = string.Empty;
                }
                else if (ConnSSID.Substring(0, 6) == "Gizmo_")
                {
                    profiles[0].ProvAPSSID = ConnSSID;
                    profiles[0].DeviceID = ConnSSID.Substring(6);
                    profiles[1].DeviceID = profiles[0].DeviceID;
                }
                else
                {
                    profiles[0].ProvAPSSID = "Enter AP SSID";
                    profiles[0].DeviceID = string.Empty;
                    profiles[1].DeviceID = string.Empty;
                }
            }
            else
            {
                // Cell mode: the IMEI if it has already arrived, otherwise empty until the timer
                // handler fills it in.
                if (GizmoIMEI != string.Empty)
                    profiles[0].DeviceID = GizmoIMEI;
                else
                    profiles[0].DeviceID = string.Empty;
            }
            // The provisioning-AP key is blanked whatever the file held, so it has to be entered
            // again each time.
            profiles[0].ProvAPKey = "";
          
            FOTAPage = new TabPage();
            FOTAPage.Text = "Provision AP & Topics Qualifiers";
            FOTAPage.BorderStyle = BorderStyle.FixedSingle;
            // Added before the loop adds the profile tabs, so this tab is first in the tab
            // control.
            tabProvision.Controls.Add(FOTAPage);
       
            // GIZMO and HOST PANEL
            int retries = 1;
            // Both profile tabs are built the same way. In cell mode each gets only the broker
            // panel.
            for (i = 0; i < MAX_PROVISION_PROFILES; i++)
            {
                ProfilePage[i] = new TabPage();       // 2 tabs GIZMO (primary) and HOST (secondary)
                if (i == 0)
                    ProfilePage[i].Text = "Primary Network Profile";
                else
                    ProfilePage[i].Text = "Fallback Network Profile";
                ProfilePage[i].BorderStyle = BorderStyle.FixedSingle;
                panGizPanel[i] = new Panel();
                // The Wi-Fi panel sits on the left (300 by 380) and the broker panel to its right
                // (600 by 380), both scaled by the factors.
                panGizPanel[i].Size = new Size((int)(300 * WidthFactor), (int)(380 * HeightFactor));
                panGizPanel[i].Location = new Point((int)(10 * WidthFactor), (int)(15 * HeightFactor));
                panGizPanel[i].BorderStyle = BorderStyle.FixedSingle;
                panGizPanel[i].BringToFront();
                
                panHostPanel[i] = new Panel();
                panHostPanel[i].Size = new Size((int)(600 * WidthFactor), (int)(380 * HeightFactor));
                panHostPanel[i].Location = new Point((int)(340 * WidthFactor), (int)(15 * HeightFactor));
                panHostPanel[i].BorderStyle = BorderStyle.FixedSingle;

                lblStationPanelName[i] = new Label();
                lblStationPanelName[i].AutoSize = true;
                lblStationPanelName[i].Text = "WiFi Network Connect";
                lblStationPanelName[i].AutoSize = true;
                lblStationPanelName[i].Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblStationPanelName[i].ForeColor = Color.FromArgb(0, 109, 179);
                lblStationPanelName[i].Location = new Point((int)(70 * WidthFactor), (int)(11 * HeightFactor));

                lblCboSSID[i] = new Label();
                lblCboSSID[i].Text = "Select Network";
                lblCboSSID[i].AutoSize = true;
                lblCboSSID[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblCboSSID[i].Location = new Point((int)(18 * WidthFactor), (int)(43 * HeightFactor));
                
                lblSSID[i] = new Label();
                lblSSID[i].Text = "SSID";
                lblSSID[i].AutoSize = true;
                lblSSID[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblSSID[i].Location = new Point((int)(18 * WidthFactor), (int)(73 * HeightFactor));

                lblSecType[i] = new Label();
                lblSecType[i].Text = "Security Type";
                lblSecType[i].AutoSize = true;
                lblSecType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblSecType[i].Location = new Point((int)(18 * WidthFactor), (int)(103 * HeightFactor));

                lblSecKey[i] = new Label();
                lblSecKey[i].Text = "Security Key";
                lblSecKey[i].AutoSize = true;
                lblSecKey[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblSecKey[i].Location = new Point((int)(18 * WidthFactor), (int)(133 * HeightFactor));

                lblIPType[i] = new Label();
                lblIPType[i].Text = "IP Type";
                lblIPType[i].AutoSize = true;
                lblIPType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblIPType[i].Location = new Point((int)(18 * WidthFactor), (int)(163 * HeightFactor));

                lblStaticSensorIP[i] = new Label();
                lblStaticSensorIP[i].Text = "Sensor IP";
                lblStaticSensorIP[i].AutoSize = true;
                lblStaticSensorIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblStaticSensorIP[i].Location = new Point((int)(18 * WidthFactor), (int)(193 * HeightFactor));

                lblGateIP[i] = new Label();
                lblGateIP[i].Text = "Gateway IP";
                lblGateIP[i].AutoSize = true;
                lblGateIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblGateIP[i].Location = new Point((int)(18 * WidthFactor), (int)(223 * HeightFactor));

                lblSubnetMask[i] = new Label();
                lblSubnetMask[i].Text = "Subnet Mask";
                lblSubnetMask[i].AutoSize = true;
                lblSubnetMask[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblSubnetMask[i].Location = new Point((int)(18 * WidthFactor), (int)(253 * HeightFactor));

                lblDNSIPPri[i] = new Label();
                lblDNSIPPri[i].Text = "DNS Primary";
                lblDNSIPPri[i].AutoSize = true;
                lblDNSIPPri[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblDNSIPPri[i].Location = new Point((int)(18 * WidthFactor), (int)(283 * HeightFactor));

                lblDNSIPSec[i] = new Label();
                lblDNSIPSec[i].Text = "DNS Secondary";
                lblDNSIPSec[i].AutoSize = true;
                lblDNSIPSec[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblDNSIPSec[i].Location = new Point((int)(18 * WidthFactor), (int)(313 * HeightFactor));

                // txtSSID and cboSSID are created in both modes because mapping and the retry loop
                // use them, though only address mode puts them on a panel.
                txtSSID[i] = new TextBox();
                cboSSID[i] = new ComboBox();
                cboSSID[i].Name = "cboSSID" + i.ToString();
                cboSSID[i].Tag = i;
                cboSSID[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboSSID[i].Size = new Size((int)(130 * WidthFactor), (int)(20 * HeightFactor));
                cboSSID[i].Location = new Point((int)(140 * WidthFactor), (int)(40 * HeightFactor));
                cboSSID[i].Items.Clear();
                cboSSID[i].Items.AddRange(ssids.ToArray());
                cboSSID[i].Items.Add("Custom SSID");
                mapping.Add(cboSSID[i], txtSSID[i]);
                // Choosing the last item, Custom SSID, enables the text box, clears it and focuses
                // it for free entry. Any other item copies that SSID into the text box and
                // disables it, so the text box always holds the SSID that update_from_screen will
                // save.
                cboSSID[i].SelectedIndexChanged += (s, e) =>
                {
                    ComboBox c = (ComboBox)s;
                    if (c.SelectedIndex == c.Items.Count - 1)
                    {
                        mapping[c].Enabled = true;
                        mapping[c].Text = "";
                        mapping[c].Focus();
                    }
                    else
                    {
                        mapping[c].Enabled = false;
                        mapping[c].Text = (string)c.SelectedItem;
                    }
                };
                // Position of the saved SSID in the scan: 0 when none is saved, -1 when the saved
                // one is not visible. Example: with ssids A and B and a saved C, the index is -1.
                ssidIndex = (profiles[i].APSSID != "") ? ssids.IndexOf(profiles[i].APSSID) : 0;
                // -1 selects Custom SSID at index ssids.Count. Setting SelectedIndex runs the
                // handler just attached, so the text box is filled or cleared before its own setup
                // below. With an empty scan and no saved SSID, index 0 is Custom SSID itself.
                cboSSID[i].SelectedIndex = (ssidIndex != -1) ? ssidIndex : ssids.Count;
                refreshBut[i] = new Button();
                refreshBut[i].BackgroundImage = Resources.refresh;
                refreshBut[i].BackgroundImageLayout = ImageLayout.Stretch;
                // Made square by giving the button a width equal to its default height; it sits
                // right of the combo.
                refreshBut[i].Width = refreshBut[i].Height;
                refreshBut[i].Location = new Point((int)(140 * WidthFactor + cboSSID[i].Width), (int)(40 * HeightFactor));
                refreshBut[i].MouseHover += (s, e) =>
                {
                    Button c = (Button)s;
                    toolTip.Show("Refresh Available Networks", c);

                };
                // Rescans and refills both combos, and reassigns the shared ssids list, which the
                // surrounding code also reads. Each combo keeps its selection when its text is
                // still in the new list; otherwise the combo and its text box are cleared.
                refreshBut[i].Click += (s, e) =>
                {
                    ssids = get_all_networks().Distinct().Where(st => st != string.Empty).ToList();
                    foreach (ComboBox c in cboSSID)
                    {
                        c.Items.Clear();
                        c.Items.AddRange(ssids.ToArray());
                        c.Items.Add("Custom SSID");
                        // IndexOf on the new items restores the selection by name, because the
                        // item positions may have moved.
                        if(!c.Items.Contains(c.Text))
                        {
                            c.SelectedIndex = -1;
                            c.Text = "";
                            mapping[c].Text = "";
                        }
                        else
                        {
                            c.SelectedIndex = c.Items.IndexOf(c.Text);      // see if it still exists
                        }
                    }
                };
                // protect against provisioning problems where provisioning SSID does not exist in file
                for (; (retries > 0) && (ssidIndex == -1); retries--)          
                {                                   //  it found SSID not in file, add it
                    // When the saved SSID was not in the scan, the networks are scanned again and
                    // combos 0 to i are refilled before re-selecting. retries starts at 1 outside
                    // the profile loop, so both profiles together get at most one rescan.
                    ssids = get_all_networks().Distinct().Where(st => st != string.Empty).ToList();
                    for (int j = 0; j < (i + 1); j++)
                    {
                        cboSSID[j].Items.Clear();
                        cboSSID[j].Items.AddRange(ssids.ToArray());
                        cboSSID[j].Items.Add("Custom SSID");
                    }
                    ssidIndex = (profiles[i].APSSID != "") ? ssids.IndexOf(profiles[i].APSSID) : 0;
                    cboSSID[i].SelectedIndex = (ssidIndex != -1) ? ssidIndex : ssids.Count;
                }

                // Wi-Fi controls are created only in address mode; cell mode has no Wi-Fi
                // settings.
                if (!IMEIIDType)
                {
                    txtSSID[i].Name = "txtSSID" + i.ToString();        // very little we can do here, if empty
                    // Shows the scanned name when a scanned SSID is selected, otherwise the saved
                    // APSSID, which covers a Custom SSID loaded from file.
                    txtSSID[i].Text = (cboSSID[i].SelectedIndex != ssids.Count) ? (string)cboSSID[i].SelectedItem : profiles[i].APSSID;
                    // The key filters cast Tag to int, so every box that uses
                    // txtAlphaNumeric_KeyPress, txtIP_KeyPress or txtNumeric_KeyPress needs an int
                    // Tag, as set here.
                    txtSSID[i].Tag = i;
                    txtSSID[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtSSID[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                    txtSSID[i].Size = new Size((int)(130 * WidthFactor), (int)(20 * HeightFactor));
                    txtSSID[i].Location = new Point((int)(140 * WidthFactor), (int)(70 * HeightFactor));
                    // cboSecType[i]
                    cboSecType[i] = new ComboBox();
                    cboSecType[i].Name = "cboSecType" + i.ToString();
                    cboSecType[i].Tag = i;
                    cboSecType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    cboSecType[i].Size = new Size((int)(130 * WidthFactor), (int)(20 * HeightFactor));
                    cboSecType[i].Location = new Point((int)(140 * WidthFactor), (int)(100 * HeightFactor));
                    cboSecType[i].Items.Clear();
                    for (int k = 0; k < SecurityTypeList.Length; k++)
                    {
                        cboSecType[i].Items.Add(SecurityTypeList[k]);
                    }
                    // APSecurity must hold an index from 0 to 4 as text. Int32.Parse throws on
                    // null or non-numbers, and SelectedIndex throws on values outside the list.
                    cboSecType[i].SelectedIndex = Int32.Parse(profiles[i].APSecurity);
                    // txtSecKey[i]
                    txtSecKey[i] = new TextBox();
                    txtSecKey[i].Name = "txtSecKey" + i.ToString();
                    txtSecKey[i].Text = profiles[i].APKey;
                    txtSecKey[i].Tag = i;
                    txtSecKey[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtSecKey[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                    txtSecKey[i].Size = new Size((int)(130 * WidthFactor), (int)(20 * HeightFactor));
                    txtSecKey[i].Location = new Point((int)(140 * WidthFactor), (int)(130 * HeightFactor));

                    // cboIPType[i]
                    cboIPType[i] = new ComboBox();
                    cboIPType[i].Name = "cboIPType" + i.ToString();
                    cboIPType[i].Tag = i;
                    cboIPType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    cboIPType[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    cboIPType[i].Location = new Point((int)(140 * WidthFactor), (int)(160 * HeightFactor));
                    cboIPType[i].Items.Clear();
                    // Index 0 means Dynamic and 1 means Static, stored as IPType text.
                    cboIPType[i].Items.AddRange(new object[] { "Dynamic", "Static" });
                    cboIPType[i].SelectedIndex = Int32.Parse(profiles[i].IPType);

                    // txtStaticSensorIP[i]
                    txtStaticSensorIP[i] = new TextBox();
                    txtStaticSensorIP[i].Name = "txtStaticSensorIP" + i.ToString();
                    txtStaticSensorIP[i].Text = profiles[i].GizmoStaticIP;
                    txtStaticSensorIP[i].Tag = i;
                    txtStaticSensorIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    // The key filter blocks malformed numbers while typing. The Leave check marks
                    // an incomplete address red, and check_IP_errors reads that red colour back
                    // before saving.
                    txtStaticSensorIP[i].KeyPress += new KeyPressEventHandler(txtIP_KeyPress);
                    txtStaticSensorIP[i].Leave += new EventHandler(txtIP_Leave);
                    txtStaticSensorIP[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    txtStaticSensorIP[i].Location = new Point((int)(140 * WidthFactor), (int)(190 * HeightFactor));

                    // txtGateIP[i]
                    txtGateIP[i] = new TextBox();
                    txtGateIP[i].Name = "txtGateIP" + i.ToString();
                    txtGateIP[i].Text = profiles[i].GatewayIP;
                    txtGateIP[i].Tag = i;
                    txtGateIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtGateIP[i].KeyPress += new KeyPressEventHandler(txtIP_KeyPress);
                    txtGateIP[i].Leave += new EventHandler(txtIP_Leave);
                    txtGateIP[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    txtGateIP[i].Location = new Point((int)(140 * WidthFactor), (int)(220 * HeightFactor));

                    // txtSubnetMask[i]
                    txtSubnetMask[i] = new TextBox();
                    txtSubnetMask[i].Name = "txtSubnetMAsk" + i.ToString();
                    txtSubnetMask[i].Text = profiles[i].SubnetMask;
                    txtSubnetMask[i].Tag = i;
                    txtSubnetMask[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtSubnetMask[i].KeyPress += new KeyPressEventHandler(txtIP_KeyPress);
                    txtSubnetMask[i].Leave += new EventHandler(txtIP_Leave);
                    txtSubnetMask[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    txtSubnetMask[i].Location = new Point((int)(140 * WidthFactor), (int)(250 * HeightFactor));

                    // txtDNSIPPri[i]
                    txtDNSIPPri[i] = new TextBox();
                    txtDNSIPPri[i].Name = "txtDNSPrimary" + i.ToString();
                    txtDNSIPPri[i].Text = profiles[i].DNSPrimaryIP;
                    txtDNSIPPri[i].Tag = i;
                    txtDNSIPPri[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtDNSIPPri[i].KeyPress += new KeyPressEventHandler(txtIP_KeyPress);
                    txtDNSIPPri[i].Leave += new EventHandler(txtIP_Leave);
                    txtDNSIPPri[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    txtDNSIPPri[i].Location = new Point((int)(140 * WidthFactor), (int)(280 * HeightFactor));

                    // txtDNSIPSec[i]
                    txtDNSIPSec[i] = new TextBox();
                    txtDNSIPSec[i].Name = "txtDNSSecondary" + i.ToString();
                    txtDNSIPSec[i].Text = profiles[i].DNSSecondaryIP;
                    txtDNSIPSec[i].Tag = i;
                    txtDNSIPSec[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    txtDNSIPSec[i].KeyPress += new KeyPressEventHandler(txtIP_KeyPress);
                    txtDNSIPSec[i].Leave += new EventHandler(txtIP_Leave);
                    txtDNSIPSec[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                    txtDNSIPSec[i].Location = new Point((int)(140 * WidthFactor), (int)(310 * HeightFactor));
                    
                }

                // In cell mode the profile tab carries only the broker panel.
                if (!IMEIIDType)
                {
                    panGizPanel[i].Controls.Add(lblStationPanelName[i]);
                    panGizPanel[i].Controls.Add(lblCboSSID[i]);
                    panGizPanel[i].Controls.Add(lblSSID[i]);
                    panGizPanel[i].Controls.Add(lblSecType[i]);
                    panGizPanel[i].Controls.Add(lblSecKey[i]);
                    panGizPanel[i].Controls.Add(lblIPType[i]);
                    panGizPanel[i].Controls.Add(lblStaticSensorIP[i]);
                    panGizPanel[i].Controls.Add(lblGateIP[i]);
                    panGizPanel[i].Controls.Add(lblSubnetMask[i]);
                    panGizPanel[i].Controls.Add(lblDNSIPPri[i]);
                    panGizPanel[i].Controls.Add(lblDNSIPSec[i]);
                    panGizPanel[i].Controls.Add(cboSSID[i]);
                    panGizPanel[i].Controls.Add(refreshBut[i]);
                    panGizPanel[i].Controls.Add(txtSSID[i]);
                    panGizPanel[i].Controls.Add(cboSecType[i]);
                    panGizPanel[i].Controls.Add(txtSecKey[i]);
                    panGizPanel[i].Controls.Add(cboIPType[i]);
                    panGizPanel[i].Controls.Add(txtStaticSensorIP[i]);
                    panGizPanel[i].Controls.Add(txtGateIP[i]);
                    panGizPanel[i].Controls.Add(txtSubnetMask[i]);
                    panGizPanel[i].Controls.Add(txtDNSIPPri[i]);
                    panGizPanel[i].Controls.Add(txtDNSIPSec[i]);

                    // add the panels to the tab
                    ProfilePage[i].Controls.Add(panGizPanel[i]);
                }

                // panHostPanel[i]
                lblHostPanelName[i] = new Label();
                lblHostPanelName[i].AutoSize = true;
                lblHostPanelName[i].Text = "Broker / Host";
                lblHostPanelName[i].Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostPanelName[i].ForeColor = Color.FromArgb(0, 109, 179);
                lblHostPanelName[i].Location = new Point((int)(250 * WidthFactor), (int)(11 * HeightFactor));

                lblHostNameorIP[i] = new Label();
                lblHostNameorIP[i].Text = "Host URL or IP";
                lblHostNameorIP[i].AutoSize = true;
                lblHostNameorIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostNameorIP[i].Location = new Point((int)(18 * WidthFactor), (int)(43 * HeightFactor));

                lblHostPort[i] = new Label();
                lblHostPort[i].Text = "Host Port";
                lblHostPort[i].AutoSize = true;
                lblHostPort[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostPort[i].Location = new Point((int)(18 * WidthFactor), (int)(73 * HeightFactor));

                lblMQTTACK[i] = new Label();
                lblMQTTACK[i].Text = "Use Host ACK";
                lblMQTTACK[i].AutoSize = true;
                lblMQTTACK[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblMQTTACK[i].Location = new Point((int)(18 * WidthFactor), (int)(103 * HeightFactor));

                lblHostConnectType[i] = new Label();
                lblHostConnectType[i].Text = "Connection Type";
                lblHostConnectType[i].AutoSize = true;
                lblHostConnectType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostConnectType[i].Location = new Point((int)(18 * WidthFactor), (int)(133 * HeightFactor));

                lblFleetProvEnable[i] = new Label();
                lblFleetProvEnable[i].Text = "Fleet Prov Enable";
                lblFleetProvEnable[i].AutoSize = true;
                lblFleetProvEnable[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblFleetProvEnable[i].Location = new Point((int)(18 * WidthFactor), (int)(163 * HeightFactor));


                lblHostProtocol[i] = new Label();
                lblHostProtocol[i].Text = "Protocol";
                lblHostProtocol[i].AutoSize = true;
                lblHostProtocol[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostProtocol[i].Location = new Point((int)(18 * WidthFactor), (int)(193 * HeightFactor));

                lblHostUserName[i] = new Label();
                lblHostUserName[i].Text = "User Name";
                lblHostUserName[i].AutoSize = true;
                lblHostUserName[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostUserName[i].Location = new Point((int)(18 * WidthFactor), (int)(223 * HeightFactor));

                lblHostPW[i] = new Label();
                lblHostPW[i].Text = "Password";
                lblHostPW[i].AutoSize = true;
                lblHostPW[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostPW[i].Location = new Point((int)(18 * WidthFactor), (int)(253 * HeightFactor));

                lblHostRootCA[i] = new Label();
                lblHostRootCA[i].Text = "RootCA File";
                lblHostRootCA[i].AutoSize = true;
                lblHostRootCA[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostRootCA[i].Location = new Point((int)(18 * WidthFactor), (int)(283 * HeightFactor));

                lblHostDeviceCert[i] = new Label();
                lblHostDeviceCert[i].Text = "Device Cert File";
                lblHostDeviceCert[i].AutoSize = true;
                lblHostDeviceCert[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostDeviceCert[i].Location = new Point((int)(18 * WidthFactor), (int)(313 * HeightFactor));

                lblHostDeviceKey[i] = new Label();
                lblHostDeviceKey[i].Text = "Device Key File";
                lblHostDeviceKey[i].AutoSize = true;
                lblHostDeviceKey[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblHostDeviceKey[i].Location = new Point((int)(18 * WidthFactor), (int)(343 * HeightFactor));

                // txtHostNameorIP[i]
                txtHostNameorIP[i] = new TextBox();
                txtHostNameorIP[i].Name = "txtHostName" + i.ToString();
                txtHostNameorIP[i].Text = profiles[i].HostNameorIP;
                txtHostNameorIP[i].Tag = i;
                txtHostNameorIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                // URLs and host names go through the general printable-character filter.
                txtHostNameorIP[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtHostNameorIP[i].Size = new Size((int)(430 * WidthFactor), (int)(22 * HeightFactor));
                txtHostNameorIP[i].Location = new Point((int)(140 * WidthFactor), (int)(40 * HeightFactor));

                // txtHostPort[i]
                txtHostPort[i] = new TextBox();
                txtHostPort[i].Name = "txtHostPort" + i.ToString();
                txtHostPort[i].Text = profiles[i].HostPort;
                txtHostPort[i].Tag = i;
                txtHostPort[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                // The port box accepts digits only, up to 65535.
                txtHostPort[i].KeyPress += new KeyPressEventHandler(txtNumeric_KeyPress);
                txtHostPort[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                txtHostPort[i].Location = new Point((int)(140 * WidthFactor), (int)(70 * HeightFactor));

                // cboMQTTACK[i]
                cboMQTTACK[i] = new ComboBox();
                cboMQTTACK[i].Name = "txtMQTTACK" + i.ToString();
                cboMQTTACK[i].Tag = i;
                cboMQTTACK[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboMQTTACK[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                cboMQTTACK[i].Location = new Point((int)(140 * WidthFactor), (int)(100 * HeightFactor));
                cboMQTTACK[i].Items.Clear();
                cboMQTTACK[i].Items.AddRange(new object[] { "off", "on" });
                // Null is possible when a JSON file lacked the key, so such fields default to
                // index 0 before Int32.Parse.
                if (profiles[i].HostMQTTACK == null)
                    profiles[i].HostMQTTACK = "0";
                // Index 0 means off and 1 means on.
                cboMQTTACK[i].SelectedIndex = Int32.Parse(profiles[i].HostMQTTACK);

                // cboHostConnectType[i]
                cboHostConnectType[i] = new ComboBox();
                cboHostConnectType[i].Name = "txtHostConnectType" + i.ToString();
                cboHostConnectType[i].Tag = i;
                cboHostConnectType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboHostConnectType[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                cboHostConnectType[i].Location = new Point((int)(140 * WidthFactor), (int)(130 * HeightFactor));
                cboHostConnectType[i].Items.Clear();
                // The stored HostConnectType is the index into these four choices.
                cboHostConnectType[i].Items.AddRange(new object[] { "MQTT_Broker", "MQTT_Fleet", "Local Host", "Local Host with TLS" });
                if (profiles[i].HostConnectType == null)
                    profiles[i].HostConnectType = "0";
                cboHostConnectType[i].SelectedIndex = Int32.Parse(profiles[i].HostConnectType);

                // cboFleetProvEnable[i]
                cboFleetProvEnable[i] = new ComboBox();
                cboFleetProvEnable[i].Name = "txtFleetProcEnable" + i.ToString();
                cboFleetProvEnable[i].Tag = i;
                cboFleetProvEnable[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboFleetProvEnable[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                cboFleetProvEnable[i].Location = new Point((int)(140 * WidthFactor), (int)(160 * HeightFactor));
                cboFleetProvEnable[i].Items.Clear();
                cboFleetProvEnable[i].Items.AddRange(new object[] { "No", "Yes" });
                if (profiles[i].FleetProvEnable == null)
                    profiles[i].FleetProvEnable = "0";
                cboFleetProvEnable[i].SelectedIndex = Int32.Parse(profiles[i].FleetProvEnable);

                // txtHostPayload[i]
                cboHostProtocol[i] = new ComboBox();
                cboHostProtocol[i].Name = "txtHostPayload" + i.ToString();
                cboHostProtocol[i].Tag = i;
                cboHostProtocol[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboHostProtocol[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                cboHostProtocol[i].Location = new Point((int)(140 * WidthFactor), (int)(190 * HeightFactor));
                cboHostProtocol[i].Items.Clear();
                // JSON is the only choice, so HostProtocol must be "0" or SelectedIndex throws.
                cboHostProtocol[i].Items.AddRange(new object[] { "JSON" });
                if (profiles[i].HostProtocol == null)
                    profiles[i].HostProtocol = "0";
                cboHostProtocol[i].SelectedIndex = Int32.Parse(profiles[i].HostProtocol);

                // txtHostUserName[i]
                txtHostUserName[i] = new TextBox();
                txtHostUserName[i].Name = "txtHostUserName" + i.ToString();
                txtHostUserName[i].Text = profiles[i].HostUserName;
                txtHostUserName[i].Tag = i;
                txtHostUserName[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtHostUserName[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtHostUserName[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                txtHostUserName[i].Location = new Point((int)(140 * WidthFactor), (int)(220 * HeightFactor));

                // txtHostPassword[i]
                txtHostPW[i] = new TextBox();
                txtHostPW[i].Name = "txtHostPW" + i.ToString();
                txtHostPW[i].Text = profiles[i].HostPassword;
                txtHostPW[i].Tag = i;
                txtHostPW[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtHostPW[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtHostPW[i].Size = new Size((int)(130 * WidthFactor), (int)(22 * HeightFactor));
                txtHostPW[i].Location = new Point((int)(140 * WidthFactor), (int)(250 * HeightFactor));

                // txtHostRootCA[i]
                txtHostRootCA[i] = new TextBox();
                txtHostRootCA[i].Name = "txtHostRootCA" + i.ToString();
                // These boxes hold file paths; update_from_screen reads the files into the Data
                // fields that are actually sent.
                txtHostRootCA[i].Text = profiles[i].HostRootCA;
                txtHostRootCA[i].Tag = i;
                txtHostRootCA[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtHostRootCA[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                // Clicking the box opens the file dialog instead of waiting for typing.
                txtHostRootCA[i].Click += new EventHandler(SelectFile_Click);
                txtHostRootCA[i].Size = new Size((int)(430 * WidthFactor), (int)(22 * HeightFactor));
                txtHostRootCA[i].Location = new Point((int)(140 * WidthFactor), (int)(280 * HeightFactor));

                // txtHostDeviceCert[i]
                txtHostDeviceCert[i] = new TextBox();
                txtHostDeviceCert[i].Name = "txtHostDeviceCert" + i.ToString();
                txtHostDeviceCert[i].Text = profiles[i].HostDeviceCert;
                txtHostDeviceCert[i].Tag = i;
                txtHostDeviceCert[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtHostDeviceCert[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtHostDeviceCert[i].Click += new EventHandler(SelectFile_Click);
                txtHostDeviceCert[i].Size = new Size((int)(430 * WidthFactor), (int)(22 * HeightFactor));
                txtHostDeviceCert[i].Location = new Point((int)(140 * WidthFactor), (int)(310 * HeightFactor));

                // txtHostDeviceKey[i]
                txtHostDeviceKey[i] = new TextBox();
                txtHostDeviceKey[i].Name = "txtHostDeviceKey" + i.ToString();
                txtHostDeviceKey[i].Text = profiles[i].HostDeviceKey;
                txtHostDeviceKey[i].Tag = i;
                txtHostDeviceKey[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtHostDeviceKey[i].KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtHostDeviceKey[i].Click += new EventHandler(SelectFile_Click);
                txtHostDeviceKey[i].Size = new Size((int)(430 * WidthFactor), (int)(22 * HeightFactor));
                txtHostDeviceKey[i].Location = new Point((int)(140 * WidthFactor), (int)(340 * HeightFactor));

                panHostPanel[i].Controls.Add(lblHostPanelName[i]);
                panHostPanel[i].Controls.Add(lblHostNameorIP[i]);
                panHostPanel[i].Controls.Add(lblHostPort[i]);
                panHostPanel[i].Controls.Add(lblMQTTACK[i]);
                panHostPanel[i].Controls.Add(lblHostConnectType[i]);
                panHostPanel[i].Controls.Add(lblHostProtocol[i]);
                panHostPanel[i].Controls.Add(lblHostUserName[i]);
                panHostPanel[i].Controls.Add(lblHostPW[i]);
                panHostPanel[i].Controls.Add(lblHostRootCA[i]);
                panHostPanel[i].Controls.Add(lblHostDeviceCert[i]);
                panHostPanel[i].Controls.Add(lblHostDeviceKey[i]);
                panHostPanel[i].Controls.Add(txtHostNameorIP[i]);
                panHostPanel[i].Controls.Add(txtHostUserName[i]);
                panHostPanel[i].Controls.Add(txtHostPort[i]);
                panHostPanel[i].Controls.Add(cboMQTTACK[i]);
                panHostPanel[i].Controls.Add(cboHostConnectType[i]);
                panHostPanel[i].Controls.Add(cboHostProtocol[i]);
                panHostPanel[i].Controls.Add(txtHostPW[i]);
                panHostPanel[i].Controls.Add(txtHostRootCA[i]);
                panHostPanel[i].Controls.Add(txtHostDeviceCert[i]);
                panHostPanel[i].Controls.Add(txtHostDeviceKey[i]);
                ProfilePage[i].Controls.Add(panHostPanel[i]);

                // The tab is added only after both panels are filled.
                tabProvision.Controls.Add(ProfilePage[i]);         //   finally add the tabs to the tab
            }


            //////////////////////////////////////
            // FOTA PANEL
            panFOTAPanel = new Panel();
            panFOTAPanel.Size = new Size((int)(600 * WidthFactor), (int)(323 * HeightFactor));
            panFOTAPanel.Location = new Point((int)(335 * WidthFactor), (int)(15 * HeightFactor));
            panFOTAPanel.BorderStyle = BorderStyle.FixedSingle;
            // TOPIC PANEL
            panTopicPanel = new Panel();
            // The topic panel sits below the provisioning-AP panel, which spans 15 to 190 in
            // height.
            panTopicPanel.Size = new Size((int)(300 * WidthFactor), (int)(138 * HeightFactor));
            panTopicPanel.Location = new Point((int)(10 * WidthFactor), (int)(200 * HeightFactor));
            panTopicPanel.BorderStyle = BorderStyle.FixedSingle;
            // PROV AP PANEL
            panProvAPPanel = new Panel();
            panProvAPPanel.Size = new Size((int)(300 * WidthFactor), (int)(175 * HeightFactor));
            panProvAPPanel.Location = new Point((int)(10 * WidthFactor), (int)(15 * HeightFactor));
            panProvAPPanel.BorderStyle = BorderStyle.FixedSingle;
            panProvAPPanel.BringToFront();

            // panTopicPanel

            lblTopicPanelName = new Label();
            lblTopicPanelName.AutoSize = true;
            lblTopicPanelName.Text = "MQTT Topic Qulifiers";
            lblTopicPanelName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblTopicPanelName.ForeColor = Color.FromArgb(0, 109, 179);
            lblTopicPanelName.Location = new Point((int)(77 * WidthFactor), (int)(11 * HeightFactor));

            lblGizmoOwner = new Label();
            lblGizmoOwner.Text = "Gizmo Owner";
            lblGizmoOwner.AutoSize = true;
            lblGizmoOwner.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblGizmoOwner.Location = new Point((int)(18 * WidthFactor), (int)(43 * HeightFactor));

            lblGizmoGroup = new Label();
            lblGizmoGroup.Text = "Gizmo Group";
            lblGizmoGroup.AutoSize = true;
            lblGizmoGroup.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblGizmoGroup.Location = new Point((int)(18 * WidthFactor), (int)(73 * HeightFactor));

            // txtGizmoOwner
            txtGizmoOwner = new TextBox();
            txtGizmoOwner.Name = "txtGizmoOwner";
            // Owner and group exist only in profile 0 and are sent in the topic object.
            txtGizmoOwner.Text = profiles[0].Owner;
            txtGizmoOwner.Tag = 0;
            txtGizmoOwner.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtGizmoOwner.KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
            txtGizmoOwner.Size = new Size((int)(145 * WidthFactor), (int)(22 * HeightFactor));
            txtGizmoOwner.Location = new Point((int)(125 * WidthFactor), (int)(40 * HeightFactor));

            // txtGizmoGroup
            txtGizmoGroup = new TextBox();
            txtGizmoGroup.Name = "txtGizmoGroup";
            txtGizmoGroup.Text = profiles[0].Group;
            txtGizmoGroup.Tag = 0;
            txtGizmoGroup.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtGizmoGroup.KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
            txtGizmoGroup.Size = new Size((int)(145 * WidthFactor), (int)(22 * HeightFactor));
            txtGizmoGroup.Location = new Point((int)(125 * WidthFactor), (int)(70 * HeightFactor));

            lblHostDeviceID[0] = new Label();
            lblHostDeviceID[0].Text = "Device ID";
            lblHostDeviceID[0].AutoSize = true;
            lblHostDeviceID[0].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblHostDeviceID[0].Location = new Point((int)(18 * WidthFactor), (int)(103 * HeightFactor));

            // txtHostDeviceID[0]
            txtHostDeviceID[0] = new TextBox();
            txtHostDeviceID[0].Name = "txtHostDeviceID";
            txtHostDeviceID[0].Text = profiles[0].DeviceID;
            // Read-only. The value comes from the connected SSID or the IMEI, and the timer
            // handler updates it when the IMEI arrives.
            txtHostDeviceID[0].Enabled = false;
            txtHostDeviceID[0].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtHostDeviceID[0].Size = new Size((int)(145 * WidthFactor), (int)(22 * HeightFactor));
            txtHostDeviceID[0].Location = new Point((int)(125 * WidthFactor), (int)(100 * HeightFactor));

            panTopicPanel.Controls.Add(lblTopicPanelName);
            panTopicPanel.Controls.Add(lblGizmoOwner);
            panTopicPanel.Controls.Add(lblGizmoGroup);
            panTopicPanel.Controls.Add(txtGizmoOwner);
            panTopicPanel.Controls.Add(txtGizmoGroup);
            panTopicPanel.Controls.Add(lblHostDeviceID[0]);
            panTopicPanel.Controls.Add(txtHostDeviceID[0]);

            // panProvAPPanel
            if (!IMEIIDType)
            {
                // The provisioning-AP controls are given their values only in address mode. In
                // cell mode the construction-time controls are left as they are and are never
                // placed on the tab.
                lblProvAPPanelName = new Label();
                lblProvAPPanelName.AutoSize = true;
                lblProvAPPanelName.Text = "Gizmo Provisioning AP Settings";
                lblProvAPPanelName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblProvAPPanelName.ForeColor = Color.FromArgb(0, 109, 179);
                lblProvAPPanelName.Location = new Point((int)(30 * WidthFactor), (int)(11 * HeightFactor));

                lblProvAPSSID = new Label();
                lblProvAPSSID.Text = "SSID";
                lblProvAPSSID.AutoSize = true;
                lblProvAPSSID.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblProvAPSSID.Location = new Point((int)(18 * WidthFactor), (int)(43 * HeightFactor));

                // lblProvAPSecType
                lblProvAPSecType = new Label();
                lblProvAPSecType.Text = "Security Type";
                lblProvAPSecType.AutoSize = true;
                lblProvAPSecType.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblProvAPSecType.Location = new Point((int)(18 * WidthFactor), (int)(73 * HeightFactor));

                lblProvAPSecKey = new Label();
                lblProvAPSecKey.Text = "Password";
                lblProvAPSecKey.AutoSize = true;
                lblProvAPSecKey.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblProvAPSecKey.Location = new Point((int)(18 * WidthFactor), (int)(103 * HeightFactor));

                lblProvAPChannel = new Label();
                lblProvAPChannel.Text = "AP Channel";
                lblProvAPChannel.AutoSize = true;
                lblProvAPChannel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblProvAPChannel.Location = new Point((int)(18 * WidthFactor), (int)(133 * HeightFactor));

                // txtProvAPSSID
                txtProvAPSSID = new TextBox();
                txtProvAPSSID.Name = "txtProvSSID";
                txtProvAPSSID.Text = profiles[0].ProvAPSSID;
                txtProvAPSSID.Tag = 0;
                txtProvAPSSID.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtProvAPSSID.KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtProvAPSSID.Size = new Size((int)(145 * WidthFactor), (int)(20 * HeightFactor));
                txtProvAPSSID.Location = new Point((int)(125 * WidthFactor), (int)(40 * HeightFactor));

                // cboProvAPSecType
                cboProvAPSecType = new ComboBox();
                cboProvAPSecType.Name = "cboProvSecType";
                cboProvAPSecType.Tag = 0;
                cboProvAPSecType.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                cboProvAPSecType.Size = new Size((int)(145 * WidthFactor), (int)(20 * HeightFactor));
                cboProvAPSecType.Location = new Point((int)(125 * WidthFactor), (int)(70 * HeightFactor));
                cboProvAPSecType.Items.Clear();
                for (int k = 0; k < SecurityTypeList.Length; k++)
                {
                    cboProvAPSecType.Items.Add(SecurityTypeList[k]);
                }
                // ProvAPSecurity must be an index from 0 to 4; clear_prov_array sets "0" when the
                // file read fails.
                cboProvAPSecType.SelectedIndex = Int32.Parse(profiles[0].ProvAPSecurity);

                // txtProvAPSecKey
                txtProvAPSecKey = new TextBox();
                txtProvAPSecKey.Name = "txtProvSecKey";
                txtProvAPSecKey.Text = profiles[0].ProvAPKey;
                txtProvAPSecKey.Tag = 0;
                txtProvAPSecKey.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtProvAPSecKey.KeyPress += new KeyPressEventHandler(txtAlphaNumeric_KeyPress);
                txtProvAPSecKey.Size = new Size((int)(145 * WidthFactor), (int)(20 * HeightFactor));
                txtProvAPSecKey.Location = new Point((int)(125 * WidthFactor), (int)(100 * HeightFactor));

                // txtProvAPChannel
                txtProvAPChannel = new TextBox();
                txtProvAPChannel.Name = "txtProvAPChannel";
                txtProvAPChannel.Text = profiles[0].ProvAPChannel;
                txtProvAPChannel.Tag = 0;
                txtProvAPChannel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                // The channel box uses the number filter, which allows any value up to 65535.
                txtProvAPChannel.KeyPress += new KeyPressEventHandler(txtNumeric_KeyPress);
                txtProvAPChannel.Size = new Size((int)(145 * WidthFactor), (int)(22 * HeightFactor));
                txtProvAPChannel.Location = new Point((int)(125 * WidthFactor), (int)(130 * HeightFactor));
                
            }
            if (!IMEIIDType)
            {
                panProvAPPanel.Controls.Add(lblProvAPPanelName);
                panProvAPPanel.Controls.Add(lblProvAPSSID);
                panProvAPPanel.Controls.Add(lblProvAPSecType);
                panProvAPPanel.Controls.Add(lblProvAPSecKey);
                panProvAPPanel.Controls.Add(lblProvAPChannel);
                panProvAPPanel.Controls.Add(txtProvAPSSID);
                panProvAPPanel.Controls.Add(cboProvAPSecType);
                panProvAPPanel.Controls.Add(txtProvAPSecKey);
                panProvAPPanel.Controls.Add(txtProvAPChannel);
                FOTAPage.Controls.Add(panProvAPPanel);
            }

            // The topic panel is present in both modes.
            FOTAPage.Controls.Add(panTopicPanel);          //   add the tabs to the tab

            // From here on, update_from_screen and clear_provisions may index the created
            // controls.
            ScreenBuilt = true;
        }


        // ============= Clear all the provisioning entries =============
        private void clear_provisions()
        {
            // Clears profiles and their controls together, setting combos and their stored values
            // to index 0 and number boxes to "0". The Wi-Fi controls are touched only in address
            // mode because they do not exist in cell mode. Nothing is written to a file until the
            // user saves.
            for (int i = 0; i < MAX_PROVISION_PROFILES; i++)
            {
                if (!IMEIIDType)
                {
                    profiles[i].APSSID = "";
                    txtSSID[i].Text = "";
                    profiles[i].APSecurity = "0";
                    cboSecType[i].SelectedIndex = 0;
                    profiles[i].APKey = "";
                    txtSecKey[i].Text = "";
                    profiles[i].IPType = "0";
                    cboIPType[i].SelectedIndex = 0;
                    profiles[i].GizmoStaticIP = "";
                    txtStaticSensorIP[i].Text = "";
                    profiles[i].GatewayIP = "";
                    txtGateIP[i].Text = "";
                    profiles[i].SubnetMask = "";
                    txtSubnetMask[i].Text = "";
                    profiles[i].DNSPrimaryIP = "";
                    txtDNSIPPri[i].Text = "";
                    profiles[i].DNSSecondaryIP = "";
                    txtDNSIPSec[i].Text = "";
                }
                // Broker fields of both profiles are cleared in both modes.
                profiles[i].HostNameorIP = "";
                txtHostNameorIP[i].Text = "";
                profiles[i].HostPort = "0";
                txtHostPort[i].Text = "0";
                profiles[i].HostMQTTACK = "0";
                cboMQTTACK[i].SelectedIndex = 0;
                profiles[i].HostConnectType = "0";
                cboHostConnectType[i].SelectedIndex = 0;
                profiles[i].HostProtocol = "0";
                cboHostProtocol[i].SelectedIndex = 0;
                profiles[i].FleetProvEnable = "0";
                cboFleetProvEnable[i].SelectedIndex = 0;
                profiles[i].HostUserName = "";
                txtHostUserName[i].Text = "";
                profiles[i].HostPassword = "";
                txtHostPW[i].Text = "";
                profiles[i].HostRootCA = "";
                txtHostRootCA[i].Text = "";
                profiles[i].HostDeviceCert = "";
                txtHostDeviceCert[i].Text = "";
                profiles[i].HostDeviceKey = "";
                txtHostDeviceKey[i].Text = "";
            }
            // FOTA and topic-count controls exist from construction, so they can be cleared in any
            // mode.
            profiles[0].FOTANameorIP = "";
            txtFOTANameorIP.Text = "";
            profiles[0].FOTAPort = "0";
            txtFOTAPort.Text = "0";
            profiles[0].FOTAUserName = "";
            txtFOTAUserName.Text = "";
            profiles[0].FOTAPassword = "";
            txtFOTAPW.Text = "";
            profiles[0].FOTARootCA = "";
            txtFOTARootCA.Text = "";
            profiles[0].FOTADeviceCert = "";
            txtFOTADeviceCert.Text = "";
            profiles[0].FOTADeviceKey = "";
            txtFOTADeviceKey.Text = "";

            profiles[0].Owner = "";
            txtGizmoOwner.Text = "";
            profiles[0].Group = "";
            txtGizmoGroup.Text = "";
            profiles[0].SubscribeTopicCount = "0";
            txtSubTopicCount.Text = "0";
            profiles[0].SubscribeTopics = "";
            txtSubTopic.Text = "";
            profiles[0].PublishTopicCount = "0";
            txtPubTopicCount.Text = "0";
            profiles[0].PublishTopics = "";
            txtPubTopic.Text = "";
            if (!IMEIIDType)
            {
                profiles[0].ProvAPSecurity = "0";
                cboProvAPSecType.SelectedIndex = 0;
                profiles[0].ProvAPKey = "";
                txtProvAPSecKey.Text = "";
                profiles[0].ProvAPChannel = "0";
                txtProvAPChannel.Text = "0";
            }
        }

        //  ============  it failed during provisioning, NOT clear screen  ============
        private void clear_prov_array()
        {
            // Resets profile data only, without touching the controls. It is used when the file
            // read fails, before build_provision_panel creates its controls. The "0" values keep
            // the later Int32.Parse calls valid when controls take their positions from these
            // fields.
            for (int i = 0; i < MAX_PROVISION_PROFILES; i++)
            {
                profiles[i].APSSID = "";
                profiles[i].APSecurity = "0";
                profiles[i].APKey = "";
                profiles[i].HostNameorIP = "";
                profiles[i].HostPort = "0";
                profiles[i].IPType = "0";
                profiles[i].GizmoStaticIP = "";
                profiles[i].GatewayIP = "";
                profiles[i].DNSPrimaryIP = "";
                profiles[i].DNSSecondaryIP = "";
                profiles[i].HostMQTTACK = "0";          // the panel's lists show the first choice
                profiles[i].HostConnectType = "0";
                profiles[i].FleetProvEnable = "0";
                profiles[i].HostProtocol = "0";
            }
            profiles[0].ProvAPSecurity = "0";
        }

        private void update_from_screen()
        {
            // Copies the controls back into profiles, storing combo positions as text and reading
            // the chosen certificate files into the Data fields. An unreadable file throws, is
            // logged and shown, and the method then returns normally. Callers go on with the
            // profile as far as it had been copied.
            try
            {
                for (int i = 0; i < MAX_PROVISION_PROFILES; i++)
                {
                    // Address mode reads both profiles. Cell mode reads only profile 0, whose host
                    // controls are the only ones it sends.
                    if (!IMEIIDType || i != 1)
                    {
                        if (!IMEIIDType)
                        {
                            profiles[i].APSSID = txtSSID[i].Text;
                            profiles[i].APSecurity = cboSecType[i].SelectedIndex.ToString();
                            profiles[i].APKey = txtSecKey[i].Text;
                            profiles[i].IPType = cboIPType[i].SelectedIndex.ToString();
                            profiles[i].GizmoStaticIP = txtStaticSensorIP[i].Text;
                            profiles[i].GatewayIP = txtGateIP[i].Text;
                            profiles[i].SubnetMask = txtSubnetMask[i].Text;
                            profiles[i].DNSPrimaryIP = txtDNSIPPri[i].Text;
                            profiles[i].DNSSecondaryIP = txtDNSIPSec[i].Text;
                        }

                        profiles[i].HostNameorIP = txtHostNameorIP[i].Text;
                        profiles[i].HostPort = txtHostPort[i].Text;
                        profiles[i].HostMQTTACK = cboMQTTACK[i].SelectedIndex.ToString();
                        profiles[i].HostConnectType = cboHostConnectType[i].SelectedIndex.ToString();
                        profiles[i].HostProtocol = cboHostProtocol[i].SelectedIndex.ToString();
                        profiles[i].FleetProvEnable = cboFleetProvEnable[i].SelectedIndex.ToString();
                        profiles[i].HostUserName = txtHostUserName[i].Text;
                        profiles[i].HostPassword = txtHostPW[i].Text;
                        profiles[i].HostRootCA = txtHostRootCA[i].Text;

                        // load_security_string sets its output to "" first, so a failed read
                        // leaves the Data field empty. An empty path counts as success with no
                        // data.
                        if (!load_security_string(profiles[i].HostRootCA, out profiles[i].HostRootCAData))
                            throw new Exception("HostRootCA Error");
                        profiles[i].HostDeviceCert = txtHostDeviceCert[i].Text;
                        if (!load_security_string(profiles[i].HostDeviceCert, out profiles[i].HostDeviceCertData))
                            throw new Exception("HostDeviceCert Error");
                        profiles[i].HostDeviceKey = txtHostDeviceKey[i].Text;
                        if (!load_security_string(profiles[i].HostDeviceKey, out profiles[i].HostDeviceKeyData))
                            throw new Exception("HostDeviceKey Error");
                    }
                }

                profiles[0].Owner = txtGizmoOwner.Text;
                profiles[0].Group = txtGizmoGroup.Text;
                // The provisioning-AP values are only read in address mode, where their controls
                // were filled in.
                if (!IMEIIDType)
                {
                    profiles[0].ProvAPSecurity = cboProvAPSecType.SelectedIndex.ToString();
                    profiles[0].ProvAPKey = txtProvAPSecKey.Text;
                    profiles[0].ProvAPChannel = txtProvAPChannel.Text;
                }

            }
            catch (System.Exception e)
            {
                // The message names the first failing certificate; fields after it keep their
                // earlier values.
                commLog("Throw ", e.Message.ToString());
                MessageBox.Show("File error " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Relies on txtIP_Leave having painted a box red. The colour resets to white only on the
        /// next key press in that box, so a flagged box blocks saving until it is edited.
        /// </summary>
        private bool check_IP_errors()
        {
            // check for IP errors somehow
            if (!IMEIIDType)
            {
                for (int i = 0; i < MAX_PROVISION_PROFILES; i++)
                {
                    if ((txtStaticSensorIP[i].BackColor == Color.Red)
                        || (txtGateIP[i].BackColor == Color.Red)
                        || (txtSubnetMask[i].BackColor == Color.Red)
                        || (txtDNSIPPri[i].BackColor == Color.Red)
                        || (txtDNSIPSec[i].BackColor == Color.Red)
                        )
                        return (false);
                }
            }
            return true;
        }

        private UInt32 dotted_to_uint32(string locStr)
        {
            var temp = locStr.Split(new char[] { '.' });
            return (UInt32.Parse(temp[0]) << 24)
            | (UInt32.Parse(temp[1]) << 16)
            | (UInt32.Parse(temp[2]) << 8)
            | UInt32.Parse(temp[3]);
        }

        private string uint32_to_dotted_string(UInt32 value)
        {
            byte[] octets = new byte[4];
            octets[0] = (byte)(value >> 24);
            octets[1] = (byte)(value >> 16);
            octets[2] = (byte)(value >> 8);
            octets[3] = (byte)value;

            return octets[0].ToString() + "." + octets[1].ToString() + "." + octets[2].ToString() + "." + octets[3].ToString();
        }

        private void butClearProv_Click(object sender, EventArgs e)
        {
            // Clears the screen and the profiles; a saved provision file is left as it is.
            clear_provisions();
        }

        private void butCloseProv_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butHelp_Click(object sender, EventArgs e)
        {

        }

        private string GetValue(string connInterface, string target)
        {
            if (connInterface.Contains(target))
            {
                string tempStr = connInterface.Substring(connInterface.IndexOf(target));
                tempStr = tempStr.Substring(tempStr.IndexOf(":"));
                tempStr = tempStr.Substring(2, tempStr.IndexOf("\n")).Trim();
                return tempStr;
            }
            return "None";
        }

        /// <summary>
        /// Send All. It refuses when no device was found, copies the screen into profiles, rebuilds
        /// the tables and sends the full Wi-Fi table in address mode or the cell table in cell
        /// mode. update_from_screen must come before set_prov_list because the tables copy values
        /// when they are built.
        /// </summary>
        public void butProvisionSensor_Click(object sender, EventArgs e)
        {
            if(txtGizmoIP.Text == "NOT FOUND")
            {
                MessageBox.Show("Gizmo AP not found. Please put Gizmo in Provisioning Mode, "
                               +"Connect your PC to Gizmo's AP, and restart RENMEZA and Gizmo provisioning software.",
                                "Gizmo AP Missing", MessageBoxButtons.OK);
                return;
            }
            update_from_screen();
            set_prov_list();
            if(!IMEIIDType)
                ProvisionSensor(WiFiProvList);
            else
                ProvisionSensor(CellProvList);
        }

        /// <summary>
        /// Sends only wifi_0's SSID, key and security, after the same found check and the same
        /// screen-then-table order as Send All.
        /// </summary>
        private void butProvWiFiSta_Click(object sender, EventArgs e)
        {
            if (txtGizmoIP.Text == "NOT FOUND")
            {
                MessageBox.Show("Gizmo AP not found. Please put Gizmo in Provisioning Mode, "
                               + "Connect your PC to Gizmo's AP, and restart RENMEZA and Gizmo provisioning software.",
                                "Gizmo AP Missing", MessageBoxButtons.OK);
                return;
            }
            update_from_screen();
            set_prov_list();
            ProvisionSensor(WiFiStationProvList);
        }


        private void ProvisionSensor(PROV_JSON[] locProvList)
        {
            // Runs the save handler first, which asks for a file name and writes the file.
            // Cancelling that dialog still lets the provisioning go ahead.
            WriteFile.PerformClick();   // update the file at same time
            try
            {
                if (!IMEIIDType)
                {
                    // Address mode opens a fresh connection for each provisioning run and closes
                    // it after the send.
                    if (GPTcpClient.connect(StrGizmoIP, SensorIP, WorkingPort))
                    {
                        send_prov(locProvList, true);
                        // The status shows success once send_prov returns without throwing; the
                        // replies in RespBuffer are not examined.
                        txtStatus.Text = "Provision success";
                        GPTcpClient.close();
                    }
                    else
                    {
                        txtStatus.Text = "Provision Failure: Socket error";
                        commLog("Socket error ", "");
                    }
                }
                else if (GPServerConnected)
                {
                    // Cell mode needs the device to have connected in. After one send the server
                    // is closed and the flag cleared, so a further send needs a new connection.
                    send_prov(locProvList, true);
                    txtStatus.Text = "Provision success";
                    GPTcpServer.close();
                    txtGizmoIP.Text = "Closed";
                    GPServerConnected = false;
                }
                else
                {
                    txtStatus.Text = "Provision Failure: Socket error";
                    commLog("Socket error ", "");
                }

            }
            catch (Exception e)
            {
                txtStatus.Text = "Provision Failure: Socket error";
                commLog("Catch ", e.Message);
                if (!IMEIIDType)
                    GPTcpClient.close();    // a failed send leaves no connection open
            }
        }

        private void SelectFile_Click(object sender, EventArgs e)
        {
            // The Tag cast needs the int Tag set in build_provision_panel. Cancelling the dialog
            // keeps the old path.
            var txtBox = sender as TextBox;
            var profile = (int)txtBox.Tag;

            dlgReadProv.Title = "Select File";
            // The dialog starts in the Gizmo Certs folder under the program folder.
            dlgReadProv.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Gizmo Certs";
            dlgReadProv.Filter = "Help File (*.*)|*.*";
            if (dlgReadProv.ShowDialog() == DialogResult.OK)
            {
                txtBox.Text = dlgReadProv.FileName;
            }
        }

        // text boxes only
        private void txtIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filter for address boxes. It accepts control keys. A dot is allowed unless it
            // would sit next to another dot. A digit is allowed if the text after the key has at
            // most four dot-separated groups, each converting to a byte. Everything else is
            // rejected.
            UInt32 temp;
            bool bError = false;
            var txtBox = sender as TextBox;
            var profile = (int)txtBox.Tag;
            // Any key press clears a red mark left by txtIP_Leave, so check_IP_errors treats the
            // box as fixed once it is edited.
            txtBox.BackColor = System.Drawing.Color.White;

            int text_insersion_point = txtBox.SelectionStart;
            // Removing the selection first models typing over selected text, so the check runs on
            // the text as it will be after the key.
            string text = txtBox.Text.Remove(txtBox.SelectionStart, txtBox.SelectionLength);

            char inputChar = e.KeyChar;
            if (char.IsControl(inputChar))
            {
                e.Handled = false;
                return;
            }
            if (inputChar == '.')
            {
                // A dot is rejected when the character before or after the caret is already a dot,
                // so ".." can never form. The number of dots is not limited here.
                if ((text_insersion_point > 0) && (text.ElementAt(text_insersion_point - 1) == '.'))
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                    e.Handled = true;
                    return;
                }
                else if ((text.Length > text_insersion_point) && (text.ElementAt(text_insersion_point) == '.'))
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Handled = false;
                    return;
                }
            }
            if ((inputChar >= '0' && inputChar <= '9') || inputChar == '.')
                {
                text = text.Insert(text_insersion_point, inputChar.ToString());
                string[] vals = text.Split('.');
                int n = vals.Length;
                if (n <= 4) // check the maximum number of values
                {
                    for (int i = 0; i < n; i++)
                    {
                        temp = 0;
                        try
                        {
                            if(vals[i].Length > 0)
                                temp = System.Convert.ToByte(vals[i]);
                            if (temp > 255)
                            {
                                bError = true;
                                System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                                e.Handled = true;
                                break;
                            }
                        }
                        catch
                        {
                            bError = true;
                            System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                            e.Handled = true;
                            break;
                        }
                    }
                    if (!bError)
                    {
                        e.Handled = false;
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                    e.Handled = true;
                    return;
                }
            }
            else
                e.Handled = true;
        }

        private void txtIP_Leave(object sender, EventArgs e)
        {
            // On leaving an address box, the text must have exactly four groups and none may be
            // empty. An empty box splits into one group, so it is flagged too. A good entry does
            // not reset the colour; the next key press does that.
            var txtBox = sender as TextBox;
            var profile = (int)txtBox.Tag;
            int i;
            string[] temp = txtBox.Text.Split('.');

            if (temp.Length != 4)
            {
                txtBox.BackColor = Color.Red;
                MessageBox.Show("Invalid Entry. IP address must have 4 values", "Error", MessageBoxButtons.OK);
                return;
            }
            for (i = 0; i < 4; i++)
            {
                if (temp[i].Length == 0)
                {
                    txtBox.BackColor = Color.Red;
                    MessageBox.Show("Invalid Entry. IP address must have 4 values", "Error", MessageBoxButtons.OK);
                    return;
                }
            }
        }

        private void butSendProv_Click(object sender, EventArgs e)
        {
            // Opens the Email dialog modally, centred on this form.
            Email notify = new Email();
            notify.StartPosition = FormStartPosition.CenterParent;
            notify.ShowDialog();
        }

        private void txtGizmoID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The provision ID box gets the general printable filter; its Tag of 0 comes from the
            // designer, as the filter needs.
            txtAlphaNumeric_KeyPress(sender, e);
        }

        private void txtAlphaNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts control keys and every printable ASCII character from space to tilde; the
            // separate checks before the last range all fall inside it. Anything else, such as an
            // accented letter, is rejected with a message.
            var txtBox = sender as TextBox;
            var profile = (int)txtBox.Tag;

            int text_insersion_point = txtBox.SelectionStart;
            string text = txtBox.Text.Remove(txtBox.SelectionStart, txtBox.SelectionLength);

            char inputChar = e.KeyChar;
            if (char.IsControl(inputChar))
            {
                e.Handled = false;
                return;
            }
            if (inputChar == '/')
            {
                e.Handled = false;
                return;
            }
            if (inputChar == '_')
            {
                e.Handled = false;
                return;
            }
            if (inputChar == '.')
            {
                e.Handled = false;
                return;
            }
            if (inputChar == '-')
            {
                e.Handled = false;
                return;
            }
            if (inputChar == ':')       // for dates and times  07:18:00 PM
            {
                e.Handled = false;
                return;
            }
            if (((inputChar >= '0' && inputChar <= '9')
                || (inputChar >= 'A' && inputChar <= 'Z')
                || (inputChar >= 'a' && inputChar <= 'z')))
            {
                e.Handled = false;
                return;
            }
            // Covers the punctuation between the digit and letter ranges, so with the tests above
            // all of 0x20 to 0x7E is accepted.
            if (((inputChar >= ' ' && inputChar <= '/')
               || (inputChar >= ':' && inputChar <= '@')
               || (inputChar >= '[' && inputChar <= '`')
               || (inputChar >= '{' && inputChar <= '~'))
               )
            {
                e.Handled = false;
                return;
            }
            System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
            e.Handled = true;
        }

        private void butCloseProv_Click_1(object sender, EventArgs e)
        {
            // The Close button is wired here. Since the form has no control box, this is the way
            // out, and it saves the last name and port before closing.
            write_setup();
            Close();
        }

         private void txtNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits only, and the value after the key must stay within 0 to 65535; typing 6 after
            // 6553 gives 65536 and is rejected. Control keys pass unchecked.
            var txtBox = sender as TextBox;
            var profile = (int)txtBox.Tag;

            int text_insersion_point = txtBox.SelectionStart;
            string text = txtBox.Text.Remove(txtBox.SelectionStart, txtBox.SelectionLength);

            char inputChar = e.KeyChar;
            if (char.IsControl(inputChar))
            {
                e.Handled = false;
                return;
            }
            if (inputChar >= '0' && inputChar <= '9')
            {
                // The check runs on the text as it will be, with the selection replaced by the
                // digit.
                text = text.Insert(text_insersion_point, inputChar.ToString());
                if (text.Length > 0)
                {
                    UInt32 temp = UInt32.Parse(text);
                    if (temp >= 0 && temp <= 65535)
                    {
                        e.Handled = false;
                        return;
                    }
                    System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                    e.Handled = true;
                    return;
                }
                System.Windows.Forms.MessageBox.Show("Entered value is not valid, Please re-enter", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                e.Handled = true;
            }
            else
                e.Handled = true;
        }

        private void butEmail_Click(object sender, EventArgs e)
        {
        }

        private bool load_security_string(string filename, out string outData)
        {
            // Reads a whole text file into outData and returns false on any failure, leaving
            // outData empty. An empty name means no file was chosen; it returns true with empty
            // data.
            string locData = string.Empty;
            outData = "";
            if (filename == string.Empty)
                return true;            // no certificate chosen: nothing to send
            try
            {
                var sr = new StreamReader(filename);
                locData = sr.ReadToEnd();
                sr.Close();
                outData = locData;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private string build_cert_file_names()
        {
            // Builds the "CertFileNames" object listing the nine chosen certificate paths in fixed
            // order. get_cert_file_names reads it back by label, so its labels must match the case
            // labels there.
            var tempStr = string.Concat("\"CertFileNames\":{",
                             "\"Host0RootCA\":" + "\"" + profiles[0].HostRootCA + "\"" + ",",
                             "\"Host0DeviceCert\":" + "\"" + profiles[0].HostDeviceCert + "\"" + ",",
                             "\"Host0DeviceKey\":" + "\"" + profiles[0].HostDeviceKey + "\"" + ",",
                             "\"Host1RootCA\":" + "\"" + profiles[1].HostRootCA + "\"" + ",",
                             "\"Host1DeviceCert\":" + "\"" + profiles[1].HostDeviceCert + "\"" + ",",
                             "\"Host1DeviceKey\":" + "\"" + profiles[1].HostDeviceKey + "\"" + ",",
                             "\"FOTARootCA\":" + "\"" + profiles[0].FOTARootCA + "\"" + ",",
                             "\"FOTADeviceCert\":" + "\"" + profiles[0].FOTADeviceCert + "\"" + ",",
                             "\"FOTADeviceKey\":" + "\"" + profiles[0].FOTADeviceKey + "\"}");
            return tempStr;
        }

        private void WriteFile_Click(object sender, EventArgs e)
        {
            // Saves the profiles. Boxes flagged red block the save. Binary mode serializes the
            // whole profiles array to a .dat file. JSON mode writes the .prv text that send_prov
            // builds, plus a .ctf file of the same name holding the certificate paths, which
            // read_provision_file needs beside the .prv.
            FileStream fs = null;

            if (!check_IP_errors())
            {
                System.Windows.Forms.MessageBox.Show("Provision data hase errors. Please correct before saving", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (!UseJSONFormat)
            {
               dlgSaveProv.Title = "Write Gizmo Binary Provisioning File";
               dlgSaveProv.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Provision";
               dlgSaveProv.Filter = "Help File (*.dat)|*.dat";
               // The suggested file name is the provision ID, such as Dev1.dat in the Provision
               // folder.
               dlgSaveProv.FileName = System.Windows.Forms.Application.StartupPath + "\\Provision\\" + txtGizmoID.Text + ".dat";
            }
            else
            {
                dlgSaveProv.Title = "Write Gizmo JSON Provisioning File";
                dlgSaveProv.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Provision";
                dlgSaveProv.Filter = "Help File (*.prv)|*.prv";
                dlgSaveProv.FileName = System.Windows.Forms.Application.StartupPath + "\\Provision\\" + txtGizmoID.Text + ".prv";
            }
            if (dlgSaveProv.ShowDialog() == DialogResult.OK)
            {
                string outfn = dlgSaveProv.FileName;
                // The screen is read only after the user has confirmed a file name.
                update_from_screen();

                if (!UseJSONFormat)
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    try
                    {
                        fs = new FileStream(dlgSaveProv.FileName, FileMode.Create);
                        // Serializes the whole array, so every field of both profiles, including
                        // loaded certificate text, ends up in the .dat file.
                        serializer.Serialize(fs, profiles);
                        return;
                    }
                    catch (SerializationException err)
                    {
                        MessageBox.Show("Failed to serialize. Reason: " + err.Message, "Catch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // After the message the exception is thrown on to the caller, and the
                        // finally block still closes the file.
                        throw;
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
                // write both files
                int nindex = dlgSaveProv.FileName.IndexOf(".prv");
                string tempOut2Str = dlgSaveProv.FileName.Substring(0, nindex) + ".ctf";

                // send_prov appends to JSONFile, so it must start empty for each save.
                JSONFile = "";
                PROV_JSON[] currentProvList;

                // Tables are rebuilt after update_from_screen so they carry the values just read.
                set_prov_list();

                if (!IMEIIDType)
                {
                    currentProvList = WiFiProvList;
                }
                else
                {
                    currentProvList = CellProvList;
                }
                    
                // With sendProv false nothing is sent; the full document ends up in JSONFile.
                send_prov(currentProvList, false);

                outfn = JSONFile;
                try
                {
                    if (File.Exists(dlgSaveProv.FileName))
                        File.Delete(dlgSaveProv.FileName);
                    File.WriteAllText(dlgSaveProv.FileName, outfn);

                    // write the security file tempOut2Str
                    string tempStr = "{" + build_cert_file_names() + "}";
                    if(File.Exists(tempOut2Str))
                        File.Delete(tempOut2Str);
                    File.WriteAllText(tempOut2Str, tempStr);
                }
                catch (Exception error)
                {
                    System.Windows.Forms.MessageBox.Show(error.Message, "Catch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public bool read_provision_file()
        {
            // Asks for a provision file, derives the name from it, and loads the profiles from
            // that file. If the dialog is cancelled, the file ProvDefault in the Provision folder
            // is used. Returns false when the file cannot be opened or parsed, and
            // build_provision_panel then falls back to clear_prov_array.
            bool result = true;
            string fileName = " ";
            string extension = ".dat";
            if (!UseJSONFormat)
            {
                dlgReadProv.Title = "Read Gizmo Binary Provisioning File";
            }
            else
            {
                extension = ".prv";
                dlgReadProv.Title = "Read Gizmo JSON Provisioning File";
            }
            dlgReadProv.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Provision";
            dlgReadProv.Filter = "Help File (*" + extension + ")|*" + extension;
            if (dlgReadProv.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    fileName = dlgReadProv.FileName;
                    // The name is the text before the first '_' or '.', so Dev1_v2.prv and
                    // Dev1.prv both give Dev1. A name with neither character falls back to Default
                    // in the Provision folder.
                    var temp = Path.GetFileName(fileName).Split('_', '.');
                    if (temp.Length > 1)
                    {
                        SensorName = temp[0];
                    }
                    else
                    {
                        SensorName = "Default";
                        fileName = System.Windows.Forms.Application.StartupPath + "\\Provision\\" + SensorName + extension;
                    }
                }
                catch (Exception)
                {
                    SensorName = "Default";
                    fileName = System.Windows.Forms.Application.StartupPath + "\\Provision\\" + SensorName + extension;
                }
            }
            else
            {
                SensorName = "ProvDefault";
                fileName = System.Windows.Forms.Application.StartupPath + "\\Provision\\" + SensorName + extension;
            }

            txtGizmoID.Text = SensorName;

            string[] certfileNames;

            FileStream fs;
            PROV_JSON[] currentProvList;

            if (!UseJSONFormat)
            {
                try
                {
                    fs = new FileStream(fileName, FileMode.Open);
                }
                catch (System.Exception)
                {
                    return false;
                }
                try
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    serializer.Binder = new ProfilesBinder();       // the profiles and nothing else
                    // The result replaces the static array, discarding the objects
                    // build_provision_panel had just created.
                    profiles = (GIZMO_PROFILES[])serializer.Deserialize(fs);
                }
                catch (SerializationException e)
                {
                    commLog("here 8 ", "Catch: " + e.Message.ToString());
                    Console.WriteLine("File read error. Reason: " + e.Message);
                    result = false;
                }
                finally
                {
                    fs.Close();
                }
            }
            else
            {
                try
                {
                    int nindex = fileName.IndexOf(".prv");
                    // The .ctf sidecar must sit beside the .prv; without it the read fails with a
                    // message before the .prv is parsed.
                    certfileNames = System.IO.File.ReadAllText(fileName.Substring(0, nindex) + ".ctf").Split( new Char[] { '{', '}', ',' });

                    JSONFile = System.IO.File.ReadAllText(fileName);
                    string label = "";
                    string myValue = "";
                    string myObject = "";
                    int pNdx = 0;
                    int i;
                    int k = 0;

                    // The table for the current mode drives the parse, so a file written in the
                    // other mode does not line up with it.
                    set_prov_list();

                    if (!IMEIIDType)
                    {
                        currentProvList = WiFiProvList;
                    }
                    else
                    {
                        currentProvList = CellProvList;
                    }
                      
                    // The JSON is not parsed as a tree. Splitting on braces and commas gives one
                    // part per key/value pair, with object names and empty pieces in between. The
                    // walk below steps through the table and these parts in lockstep, which works
                    // only when the file has the pairs in the same order that send_prov wrote
                    // them.
                    string[] parts = JSONFile.Split(new Char[] { '{', '}', ',' });

                    // Looks for the provision object name among the first ten parts, then moves to
                    // the first non-blank part after it, which should be the first object's name.
                    for (k = 0; k < 10; k++)
                        if (parts[k] == "\"provision\":"
                            || parts[k] == "\"Provision\":")
                            break;
                    k++;
                    while (parts[k] == "" || parts[k] == " ") k++;
                    for (i = 0; i < currentProvList.Length; i++)
                    {
                        GListNdx = i;
                        switch (currentProvList[i].FuncCode)
                        {
                            // Chooses the profile for the following pairs: 0 for wifi_0 and
                            // host_0, 1 for wifi_1 and host_1, and 2 for anything else, which
                            // save_in_ref routes to profile 0's provisioning-AP or FOTA fields.
                            // The object-name part is then skipped.
                            case 0:
                                myObject = currentProvList[i].Value;
                                pNdx = 2;
                                if (myObject == "wifi_0" || myObject == "host_0")
                                    pNdx = 0;
                                else if (myObject == "wifi_1" || myObject == "host_1")
                                    pNdx = 1;
                                k++;
                                while (parts[k] == "" || parts[k] == " ") k++;
                                break;

                            // The key comes from the table, not the file, and the value is taken
                            // from the current part without advancing, so the value entry that
                            // follows stores it.
                            case 1:       // new label
                                label = currentProvList[i].Value;
                                // Undoes send_prov's escaping of backslash and quote: the file
                                // text a\"b becomes a"b.
                                myValue = Regex.Replace(get_value(parts[k]), @"\\([\\""])", "$1");    // unescaped
                                if (myValue == string.Empty)
                                    GsrcNdx = k;
                                break;

                            case 2:       // string
                            case 3:       // string
                                if (currentProvList[i].DataType == DT_file)        // we have a string file
                                {
                                    save_in_ref(pNdx, label, myValue, myObject);
                                }
                                else        // DT_string
                                {
                                    save_in_ref(pNdx, label, myValue, myObject);
                                }
                                // Moves past the pair just used and any empty pieces left by
                                // closing braces. If the parts run out before the table does, the
                                // profiles read so far are kept.
                                k++;
                                if (k == parts.Length)
                                    return result;
                                while (k != parts.Length &&
                                    (parts[k] == "" || parts[k] == " ")) k++;
                                
                                break;
                            // End marker: the certificate paths come from the sidecar, and the
                            // parse stops here.
                            case 4:
                                get_cert_file_names(certfileNames, 0);
                                return result;
                        }
                        GsrcNdx = k;
                    }
                }
                catch (System.Exception e)
                {
                    commLog("here 8 ", "Catch: " + e.Message.ToString());
                    MessageBox.Show("Provision data read error", "Error", MessageBoxButtons.OK);
                    result = false;
                }
            }
            return result;
        }

        private void get_cert_file_names(string[] locStrA, int index)
        {
            // Finds the "CertFileNames" part within fifteen parts of index, then reads the next
            // nine non-blank parts as label/value pairs. Unknown labels are ignored but still
            // count toward the nine.
            string filenameLabel = string.Empty;
            string filenameValue = string.Empty;
            int i, j = index;

            for (i = index; i < index + 15; i++) if (locStrA[i].Contains("CertFileNames")) break;
            j = i + 1;
            int k = 0;
            while ((k < 9))
            {
                while ((locStrA[j] == "") || (locStrA[j] == " ")) j++;
                string label = get_label(locStrA[j]);
                string value = get_value(locStrA[j]);
                switch (label)
                {
                    case "Host0RootCA":
                        profiles[0].HostRootCA = value;
                        break;
                    case "Host0DeviceCert":
                        profiles[0].HostDeviceCert = value;
                        break;
                    case "Host0DeviceKey":
                        profiles[0].HostDeviceKey = value;
                        break;
                    case "Host1RootCA":
                        profiles[1].HostRootCA = value;
                        break;
                    case "Host1DeviceCert":
                        profiles[1].HostDeviceCert = value;
                        break;
                    case "Host1DeviceKey":
                        profiles[1].HostDeviceKey = value;
                        break;
                    case "FOTARootCA":
                        profiles[0].FOTARootCA = value;
                        break;
                    case "FOTADeviceCert":
                        profiles[0].FOTADeviceCert = value;
                        break;
                    case "FOTADeviceKey":
                        profiles[0].FOTADeviceKey = value;
                        break;
                    default:
                        break;
                }
                j++;
                k++;
            }
        }

        private string get_label(string locStr)     // gets between ""
        {
            // Returns the text between the first two double quotes: "Host0RootCA":"a" gives
            // Host0RootCA. Without both quotes it returns "".
            var label = -1;
            if ((label = locStr.IndexOf('"', 0)) >= 0)
            {
                label++;        // skip beginning "
                int t;
                if ((t = locStr.IndexOf('\"', label)) > 0)
                {
                    var result = locStr.Substring(label, t - label);
                    return result;
                }
            }
            return string.Empty;
        }

        private string get_value(string locStr)     // gets between ""
        {
            // Returns the quoted value after the first colon, still escaped. The regex steps over
            // ordinary characters and backslash pairs, so an escaped quote does not end the value:
            // "ssid" : "a\"b" gives a\"b. It returns "" when the colon is at the start or missing,
            // or when no closing quote follows.
            var labelStart = -1;
            if ((labelStart = locStr.IndexOf(':', 0)) > 0)                    // label :
            {
                if ((labelStart = locStr.IndexOf('"', labelStart)) >= 0)    // skip ahead to beginning "
                {
                    labelStart++;        // skip beginning "
                    int t;
                    if ((t = labelStart + Regex.Match(locStr.Substring(labelStart), @"^(?:[^""\\]|\\.)*").Length) < locStr.Length)     // an escaped quote is not the end
                    {
                        var result = locStr.Substring(labelStart, t - labelStart);
                        return result;
                    }
                }
            }
            return string.Empty;
        }

        private void save_in_ref(int locNdx, string label, string value, string locObject)
        {
            // Stores one read value by key name. Keys used by several objects (ssid, sec_mode,
            // url, port, user and the certificate keys) go to profile locNdx for 0 or 1, and to
            // the provisioning-AP or FOTA fields of profile 0 for higher values. Keys that index
            // profiles directly, such as ip_type, must only come with locNdx 0 or 1. Unknown keys
            // are ignored.
            switch (label)
            {
                case "ssid":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].APSSID = value;
                    else
                        profiles[0].ProvAPSSID = value;
                    break;

                case "pass":
                    // pass is routed by object name: wifi to APKey, host to HostPassword, fota to
                    // FOTAPassword, and any other object, here prov, to ProvAPKey.
                    if (locObject.Contains("wifi"))
                        profiles[locNdx].APKey = value;
                    else if (locObject.Contains("host"))
                        profiles[locNdx].HostPassword = value;
                    else if (locObject.Contains("fota"))
                        profiles[0].FOTAPassword = value;
                    else
                        profiles[0].ProvAPKey = value;
                    break;

                case "sec_mode":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].APSecurity = value;
                    else
                        profiles[0].ProvAPSecurity = value;
                    break;

                case "ip_type":
                    profiles[locNdx].IPType = value;
                    break;

                case "static_ip":
                    profiles[locNdx].GizmoStaticIP = value;
                    break;

                case "gateway_ip":
                    profiles[locNdx].GatewayIP = value;
                    break;

                case "subnet_mask_ip":
                    profiles[locNdx].SubnetMask = value;
                    break;

                case "primary_dns":
                    profiles[locNdx].DNSPrimaryIP = value;
                    break;

                case "secondary_dns":
                    profiles[locNdx].DNSSecondaryIP = value;
                    break;

                case "url":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostNameorIP = value;
                    else
                        profiles[0].FOTANameorIP = value;
                    break;

                case "port":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostPort = value;
                    else
                        profiles[0].FOTAPort = value;
                    break;

                case "recv_ack":
                    profiles[locNdx].HostMQTTACK = value;
                    break;

                case "connection":
                    profiles[locNdx].HostConnectType = value;
                    break;

                case "device_id":
                    profiles[locNdx].DeviceID = value;
                    break;

                case "protocol":
                    profiles[locNdx].Protocol = value;
                    break;

                case "user":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostUserName = value;
                    else
                        profiles[0].FOTAUserName = value;
                    break;

                case "root_ca":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostRootCAData = value;
                    else
                        profiles[0].FOTARootCAData = value;
                    break;

                case "device_cert":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostDeviceCertData = value;
                    else
                        profiles[0].FOTADeviceCertData = value;
                    break;

                case "device_key":
                    if (locNdx < MAX_PROVISION_PROFILES)
                        profiles[locNdx].HostDeviceKeyData = value;
                    else
                        profiles[0].FOTADeviceKeyData = value;
                    break;

                case "channel":
                    profiles[0].ProvAPChannel = value;
                    break;

                // Owner and group exist only in profile 0, whichever object they come from.
                case "device_owner":
                    profiles[0].Owner = value;
                    break;

                case "device_group":
                    profiles[0].Group = value;
                    break;

                default:                // error
                    break;
            }
        }

        public bool read_setup()
        {
            // Reads ProvSetup.txt from the program folder. Blank lines and lines starting with //
            // are skipped, and the rest are split as key:value. Only LastSensor and LastPort are
            // used, each taking the text after the first colon. A missing or unreadable file shows
            // a message and returns false.
            int i;
            string[] tempS, temps2;
            TextReader reader = null;

            try
            {
                reader = new StreamReader(Application.StartupPath + "\\ProvSetup.txt");
                tempS = reader.ReadToEnd().Split(new Char[] { '\r', '\n' });
                for (i = 0; i < tempS.Length; i++)
                {
                    if ((tempS[i] != "") && (!tempS[i].StartsWith("//")))
                    {
                        temps2 = tempS[i].Split(new Char[] { ':' });
                        switch (temps2[0])
                        {
                            case "LastSensor":
                                SensorName = temps2[1];
                                break;

                            case "LastPort":
                                LastPort = temps2[1];
                                break;

                            default:
                                break;
                        }
                    }
                }
                reader.Close();
                return true;
            }
            catch (Exception)
            {
                if (reader != null)
                    reader.Close();
                MessageBox.Show("Provision Setup File Error", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        public bool write_setup()
        {
            // Rewrites ProvSetup.txt in the format read_setup expects: a comment line, then
            // LastSensor and LastPort. A failure closes the writer and returns false without a
            // message.
            TextWriter writer = null;
            try
            {
                writer = new StreamWriter(Application.StartupPath + "\\ProvSetup.txt", false);

                writer.WriteLine("//Gizmo Provision Software setup");
                writer.WriteLine("LastSensor:" + SensorName);
                writer.WriteLine("LastPort:" + LastPort);
                writer.Close();
                return true;
            }
            catch
            {
                if (writer != null)
                    writer.Close();
                return false;
            }
        }

        // log a simple message
        public static void commLog(string locAddr, string locText)
        {
            // Appends one line, time stamp, label and text, to a log file in the program folder,
            // with a new file for each day named by month, day and two-digit year. Only
            // IOException is caught; any other failure to open the file reaches the caller.
            TextWriter LogWriter = null;
            var path = Application.StartupPath + "\\ProvisionLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            try
            {
                LogWriter = new StreamWriter(path, true);
                LogWriter.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locAddr + ": " + locText);
            }
            catch (IOException)
            {
                ;           // error
            }
            finally
            {
                if (LogWriter != null)
                    LogWriter.Close();
            }
        }

        // log a message with a buffer
        public static void commLog(string locText, byte[] locData, int count)
        {
            // Same log file, with the first count bytes of locData written as hex pairs joined by
            // dashes; the bytes 01 and AB give 01-AB. The conversion runs before the try, so a
            // count past the array's end throws to the caller.
            TextWriter LogWriter = null;
            var path = Application.StartupPath + "\\ProvisionLog " + DateTime.Now.ToString("MMddyy") + ".txt";
            string outstr = BitConverter.ToString(locData, 0, count);
            try
            {
                LogWriter = new StreamWriter(path, true);
                LogWriter.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locText + ": " + outstr);
            }
            catch (IOException)
            {
                ;           // error
            }
            finally
            {
                if (LogWriter != null)
                    LogWriter.Close();
            }
        }

        public List<string> get_all_networks()
        {
            // Collects the SSID of every network visible on every WLAN interface, decoded as ASCII
            // up to each SSID's stated length. The result may contain duplicates from several
            // interfaces and empty names, which the callers remove.
            List<string> ssids = new List<string>();
            var wlanClient = new WlanClient();
            foreach (WlanClient.WlanInterface wlanInterface in wlanClient.Interfaces)
            {
                Wlan.WlanAvailableNetwork[] networks = wlanInterface.GetAvailableNetworkList(0);
                foreach (Wlan.WlanAvailableNetwork network in networks)
                {
                    ssids.Add(Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (int)network.dot11Ssid.SSIDLength));
                }
            }
            return ssids;
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the startup timer, then lets
        /// the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the Load, startup-timer and button handlers and sets the timer
        /// to 1000 ms. Several panels and the Help and test buttons are hidden, and the Close
        /// button is wired to butCloseProv_Click_1. ControlBox is false, so the window has no
        /// title-bar close button and is closed through that button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GizmoProvision));
            this.tabProvision = new TabControl();
            this.panel1 = new Panel();
            this.butProvWiFiSta = new Button();
            this.butHelp = new Button();
            this.pictureBox1 = new PictureBox();
            this.butProvisionSensor = new Button();
            this.lblAppName = new Label();
            this.picImage1 = new PictureBox();
            this.lblProvision = new Label();
            this.butClearProv = new Button();
            this.label76 = new Label();
            this.txtProvEmail = new TextBox();
            this.butEmail = new Button();
            this.WriteFile = new Button();
            this.panel2 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.SSID = new DataGridViewTextBoxColumn();
            this.IP = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.dlgSaveProv = new SaveFileDialog();
            this.dlgReadProv = new OpenFileDialog();
            this.txtGizmoID = new TextBox();
            this.label2 = new Label();
            this.button1 = new Button();
            this.label3 = new Label();
            this.txtStatus = new TextBox();
            this.tmrStartUp = new System.Windows.Forms.Timer(this.components);
            this.lblGizmoID = new Label();
            this.txtGizmoIP = new TextBox();
            this.butCloseProv = new Button();
            this.lblCoName = new Label();
            this.panNetworks = new Panel();
            this.checkBox1 = new CheckBox();
            this.button2 = new Button();
            this.butSendProv = new Button();
            this.panSendProv = new Panel();
            this.label4 = new Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage1)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panNetworks.SuspendLayout();
            this.panSendProv.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProvision
            // 
            this.tabProvision.Location = new System.Drawing.Point(15, 199);
            this.tabProvision.Name = "tabProvision";
            this.tabProvision.SelectedIndex = 0;
            this.tabProvision.Size = new System.Drawing.Size(1290, 536);
            this.tabProvision.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 109, 179);
            this.panel1.Controls.Add(this.butProvWiFiSta);
            this.panel1.Controls.Add(this.butHelp);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.butProvisionSensor);
            this.panel1.Controls.Add(this.lblAppName);
            this.panel1.Controls.Add(this.picImage1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1763, 108);
            this.panel1.TabIndex = 25;
            // 
            // butProvWiFiSta
            // 
            this.butProvWiFiSta.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butProvWiFiSta.ForeColor = System.Drawing.Color.White;
            this.butProvWiFiSta.Location = new System.Drawing.Point(697, 20);
            this.butProvWiFiSta.Margin = new Padding(4);
            this.butProvWiFiSta.Name = "butProvWiFiSta";
            this.butProvWiFiSta.Size = new System.Drawing.Size(166, 74);
            this.butProvWiFiSta.TabIndex = 31;
            this.butProvWiFiSta.Text = "Provision WiFi Station";
            this.butProvWiFiSta.UseVisualStyleBackColor = false;
            this.butProvWiFiSta.Click += new EventHandler(this.butProvWiFiSta_Click);
            // 
            // butHelp
            // 
            this.butHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butHelp.ForeColor = System.Drawing.Color.White;
            this.butHelp.Location = new System.Drawing.Point(923, 20);
            this.butHelp.Margin = new Padding(4);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(79, 74);
            this.butHelp.TabIndex = 30;
            this.butHelp.Text = "Help";
            this.butHelp.UseVisualStyleBackColor = false;
            this.butHelp.Visible = false;
            this.butHelp.Click += new EventHandler(this.butHelp_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(119, 18);
            this.pictureBox1.Margin = new Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(276, 37);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // butProvisionSensor
            // 
            this.butProvisionSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butProvisionSensor.ForeColor = Color.White;
            this.butProvisionSensor.Location = new System.Drawing.Point(532, 20);
            this.butProvisionSensor.Margin = new Padding(4);
            this.butProvisionSensor.Name = "butProvisionSensor";
            this.butProvisionSensor.Size = new System.Drawing.Size(150, 74);
            this.butProvisionSensor.TabIndex = 25;
            this.butProvisionSensor.Text = "Provision Send All";
            this.butProvisionSensor.UseVisualStyleBackColor = false;
            this.butProvisionSensor.Click += new EventHandler(this.butProvisionSensor_Click);
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.BackColor = System.Drawing.Color.White;
            this.lblAppName.Font = new Font("Microsoft Sans Serif", 16F);
            this.lblAppName.ForeColor = System.Drawing.Color.Black;
            this.lblAppName.Location = new System.Drawing.Point(66, 62);
            this.lblAppName.Margin = new Padding(4, 0, 4, 0);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(362, 31);
            this.lblAppName.TabIndex = 22;
            this.lblAppName.Text = "Gizmo Provisioning Software";
            // 
            // picImage1
            // 
            this.picImage1.BackColor = System.Drawing.Color.White;
            this.picImage1.Location = new System.Drawing.Point(0, 0);
            this.picImage1.Margin = new Padding(4);
            this.picImage1.Name = "picImage1";
            this.picImage1.Padding = new Padding(11, 10, 11, 10);
            this.picImage1.Size = new System.Drawing.Size(513, 108);
            this.picImage1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picImage1.TabIndex = 20;
            this.picImage1.TabStop = false;
            // 
            // lblProvision
            // 
            this.lblProvision.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProvision.Location = new System.Drawing.Point(535, 125);
            this.lblProvision.Margin = new Padding(4, 0, 4, 0);
            this.lblProvision.Name = "lblProvision";
            this.lblProvision.Size = new System.Drawing.Size(293, 31);
            this.lblProvision.TabIndex = 27;
            this.lblProvision.Text = "Gizmo Provisioning";
            this.lblProvision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butClearProv
            // 
            this.butClearProv.AutoSize = true;
            this.butClearProv.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butClearProv.Location = new System.Drawing.Point(403, 750);
            this.butClearProv.Margin = new Padding(4);
            this.butClearProv.Name = "butClearProv";
            this.butClearProv.Size = new System.Drawing.Size(146, 30);
            this.butClearProv.TabIndex = 92;
            this.butClearProv.Text = "Clear Provision";
            this.butClearProv.UseVisualStyleBackColor = true;
            this.butClearProv.Click += new EventHandler(this.butClearProv_Click);
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label76.Location = new System.Drawing.Point(403, 845);
            this.label76.Margin = new Padding(4, 0, 4, 0);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(101, 20);
            this.label76.TabIndex = 91;
            this.label76.Text = "Enter Email:";
            this.label76.Visible = false;
            // 
            // txtProvEmail
            // 
            this.txtProvEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProvEmail.Location = new System.Drawing.Point(514, 841);
            this.txtProvEmail.Margin = new Padding(4);
            this.txtProvEmail.Name = "txtProvEmail";
            this.txtProvEmail.Size = new System.Drawing.Size(288, 27);
            this.txtProvEmail.TabIndex = 90;
            this.txtProvEmail.Visible = false;
            // 
            // butEmail
            // 
            this.butEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butEmail.Location = new System.Drawing.Point(821, 841);
            this.butEmail.Margin = new Padding(4);
            this.butEmail.Name = "butEmail";
            this.butEmail.Size = new System.Drawing.Size(131, 28);
            this.butEmail.TabIndex = 89;
            this.butEmail.Text = "Send Email";
            this.butEmail.UseVisualStyleBackColor = true;
            this.butEmail.Visible = false;
            // 
            // WriteFile
            // 
            this.WriteFile.AutoSize = true;
            this.WriteFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WriteFile.Location = new System.Drawing.Point(16, 750);
            this.WriteFile.Margin = new Padding(4);
            this.WriteFile.Name = "WriteFile";
            this.WriteFile.Size = new System.Drawing.Size(163, 30);
            this.WriteFile.TabIndex = 88;
            this.WriteFile.Text = "Save Provision File";
            this.WriteFile.UseVisualStyleBackColor = true;
            this.WriteFile.Click += new EventHandler(this.WriteFile_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(1715, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(290, 235);
            this.panel2.TabIndex = 93;
            this.panel2.Visible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SSID,
            this.IP});
            this.dataGridView1.Location = new System.Drawing.Point(21, 48);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new System.Drawing.Size(245, 160);
            this.dataGridView1.TabIndex = 93;
            // 
            // SSID
            // 
            this.SSID.HeaderText = "Sensor AP";
            this.SSID.MinimumWidth = 6;
            this.SSID.Name = "SSID";
            this.SSID.ReadOnly = true;
            this.SSID.Width = 120;
            // 
            // IP
            // 
            this.IP.HeaderText = "Sensor IP";
            this.IP.MinimumWidth = 6;
            this.IP.Name = "IP";
            this.IP.ReadOnly = true;
            this.IP.Width = 120;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(56, 14);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 25);
            this.label1.TabIndex = 92;
            this.label1.Text = "Select Sensor AP";
            this.label1.Visible = false;
            // 
            // txtGizmoID
            // 
            this.txtGizmoID.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGizmoID.Location = new System.Drawing.Point(235, 151);
            this.txtGizmoID.Name = "txtGizmoID";
            this.txtGizmoID.Size = new System.Drawing.Size(199, 27);
            this.txtGizmoID.TabIndex = 94;
            this.txtGizmoID.Tag = 0;
            this.txtGizmoID.KeyPress += new KeyPressEventHandler(this.txtGizmoID_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(52, 155);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(154, 20);
            this.label2.TabIndex = 95;
            this.label2.Text = "Gizmo Provision ID";
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(1324, 133);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 96;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(896, 158);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 20);
            this.label3.TabIndex = 98;
            this.label3.Text = "Status";
            // 
            // txtStatus
            // 
            this.txtStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.Location = new System.Drawing.Point(961, 154);
            this.txtStatus.Margin = new Padding(4);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(330, 27);
            this.txtStatus.TabIndex = 97;
            // 
            // tmrStartUp
            // 
            this.tmrStartUp.Interval = 1000;
            this.tmrStartUp.Tick += new EventHandler(this.tmrStartUp_Tick);
            // 
            // lblGizmoID
            // 
            this.lblGizmoID.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGizmoID.Location = new System.Drawing.Point(812, 754);
            this.lblGizmoID.Margin = new Padding(4, 0, 4, 0);
            this.lblGizmoID.Name = "lblGizmoID";
            this.lblGizmoID.Size = new System.Drawing.Size(97, 20);
            this.lblGizmoID.TabIndex = 100;
            this.lblGizmoID.Text = "Gizmo IP";
            this.lblGizmoID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGizmoIP
            // 
            this.txtGizmoIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGizmoIP.Location = new System.Drawing.Point(936, 750);
            this.txtGizmoIP.Margin = new Padding(4);
            this.txtGizmoIP.Name = "txtGizmoIP";
            this.txtGizmoIP.Size = new System.Drawing.Size(229, 27);
            this.txtGizmoIP.TabIndex = 99;
            // 
            // butCloseProv
            // 
            this.butCloseProv.AutoSize = true;
            this.butCloseProv.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCloseProv.Location = new System.Drawing.Point(1203, 745);
            this.butCloseProv.Margin = new Padding(4);
            this.butCloseProv.Name = "butCloseProv";
            this.butCloseProv.Size = new System.Drawing.Size(100, 37);
            this.butCloseProv.TabIndex = 102;
            this.butCloseProv.Text = "Close";
            this.butCloseProv.UseVisualStyleBackColor = true;
            this.butCloseProv.Click += new EventHandler(this.butCloseProv_Click_1);
            // 
            // lblCoName
            // 
            this.lblCoName.AutoSize = true;
            this.lblCoName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCoName.ForeColor = System.Drawing.Color.FromArgb(0, 109, 179);
            this.lblCoName.Location = new System.Drawing.Point(318, 800);
            this.lblCoName.Margin = new Padding(4, 0, 4, 0);
            this.lblCoName.Name = "lblCoName";
            this.lblCoName.Size = new System.Drawing.Size(615, 29);
            this.lblCoName.TabIndex = 101;
            this.lblCoName.Text = "Example Devices Inc.  100 Sample Road, Springfield";
            // 
            // panNetworks
            // 
            this.panNetworks.Controls.Add(this.checkBox1);
            this.panNetworks.Controls.Add(this.button2);
            this.panNetworks.Location = new System.Drawing.Point(1324, 185);
            this.panNetworks.Name = "panNetworks";
            this.panNetworks.Size = new System.Drawing.Size(346, 237);
            this.panNetworks.TabIndex = 103;
            this.panNetworks.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(96, 66);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(124, 24);
            this.checkBox1.TabIndex = 98;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(101, 199);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(149, 23);
            this.button2.TabIndex = 97;
            this.button2.Text = "Select Netwok";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // butSendProv
            // 
            this.butSendProv.AutoSize = true;
            this.butSendProv.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butSendProv.Location = new System.Drawing.Point(208, 750);
            this.butSendProv.Margin = new Padding(4);
            this.butSendProv.Name = "butSendProv";
            this.butSendProv.Size = new System.Drawing.Size(167, 30);
            this.butSendProv.TabIndex = 104;
            this.butSendProv.Text = "Email Provision File";
            this.butSendProv.UseVisualStyleBackColor = true;
            this.butSendProv.Click += new EventHandler(this.butSendProv_Click);
            // 
            // panSendProv
            // 
            this.panSendProv.Controls.Add(this.label4);
            this.panSendProv.Location = new System.Drawing.Point(1324, 446);
            this.panSendProv.Name = "panSendProv";
            this.panSendProv.Size = new System.Drawing.Size(400, 171);
            this.panSendProv.TabIndex = 105;
            this.panSendProv.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(68, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(278, 20);
            this.label4.TabIndex = 96;
            this.label4.Text = "Send Cellular Provisioning to Server";
            // 
            // GizmoProvision
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1358, 873);
            this.ControlBox = false;
            this.Controls.Add(this.panSendProv);
            this.Controls.Add(this.butSendProv);
            this.Controls.Add(this.panNetworks);
            this.Controls.Add(this.butCloseProv);
            this.Controls.Add(this.lblCoName);
            this.Controls.Add(this.lblGizmoID);
            this.Controls.Add(this.txtGizmoIP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtGizmoID);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.butClearProv);
            this.Controls.Add(this.label76);
            this.Controls.Add(this.txtProvEmail);
            this.Controls.Add(this.butEmail);
            this.Controls.Add(this.WriteFile);
            this.Controls.Add(this.lblProvision);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabProvision);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GizmoProvision";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Gizmo Provisioning";
            this.Load += new EventHandler(this.GizmoProvision_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panNetworks.ResumeLayout(false);
            this.panSendProv.ResumeLayout(false);
            this.panSendProv.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
