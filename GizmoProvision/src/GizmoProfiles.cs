using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text.RegularExpressions;

using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GizmoProvision
{
    /// <summary>
    /// Marked serializable so profiles can be stored with BinaryFormatter; every field is a string,
    /// including counts and flags.
    /// </summary>
    [Serializable()]
    public struct GIZMO_PROFILES
    {
        public String APSSID;
        public String APKey;
        public String APSecurity;

        public String IPType;                   // DHCP or Static
        public String GizmoStaticIP;            // Static IP for Gizmo
        public String GatewayIP;                // Gateway IP 
        public String SubnetMask;               // Subnet  
        public String DNSPrimaryIP;             // Primary DNS IP 
        public String DNSSecondaryIP;           // Seconddary DNS IP 

        public String Protocol;                 // MQTT, AWS
        public String HostNameorIP;             // Host IP / Name
        public String HostPort;                 // Host Port
        /// <summary>
        /// Stored as text "true" or "false".
        /// </summary>
        public String HostMQTTACK;              // true interface must verify pubish, false - QOS 0
        public String HostConnectType;          // Jitter or Persistant
        public String HostProtocol;             // tcp or udp
        public String FleetProvEnable;          // AWS Fleet Provisioning
        /// <summary>
        /// Device ID is limited to 100 characters.
        /// </summary>
        public String DeviceID;                 // 100 chars max

        public String HostUserName;             // Broker User Name -MQTT
        public String HostPassword;             // Broker Password -MQTT

        public String HostRootCA;               // default MQTT Root CA
        public String HostDeviceCert;           // default MQTT Certificate
        public String HostDeviceKey;            // default MQTT Device Key

        /// <summary>
        /// The ...Data fields carry the certificate contents themselves, while the fields above
        /// hold names.
        /// </summary>
        public String HostRootCAData;           // MQTT Root CA - ASCII data
        public String HostDeviceCertData;       // MQTT Certificate - ASCII data
        public String HostDeviceKeyData;        // MQTT Device Key - ASCII data

        public String FOTANameorIP;             // FOTA Host IP / Name
        public String FOTAPort;                 // FOTA Host Port

        public String FOTAUserName;             // FOTA Broker User Name - MQTT
        public String FOTAPassword;             // FOTA Broker Password - MQTT

        // For AWS support
        public String FOTARootCA;                ///< default FOTA Root CA
        public String FOTADeviceCert;            ///< default FOTA Certificate
        public String FOTADeviceKey;             ///< default FOTA Device Key

        public String FOTARootCAData;            ///< FOTA Root CA - ASCII data
        public String FOTADeviceCertData;        ///< FOTA Certificate - ASCII data
        public String FOTADeviceKeyData;         ///< FOTA Device Key - ASCII data

        public String Owner;                    // Device owner string
        public String Group;                    // Device group string

    // Optional subscribe and publish topics
        public String SubscribeTopicCount;
        public String SubscribeTopics;
        public String PublishTopicCount;
        public String PublishTopics;

        // Provisioning - AP Mode
        public String ProvAPSSID;
        public String ProvAPKey;
        public String ProvAPSecurity;
        public String ProvAPChannel;
    }

    /// <summary>
    /// Lets a binary provisioning file bring back only the profiles (their fields are strings) and
    /// refuses every other type a file may name.
    /// </summary>
    public sealed class ProfilesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(GIZMO_PROFILES).FullName)
                return typeof(GIZMO_PROFILES);
            throw new SerializationException("Not a provisioning type: " + typeName);
        }
    }
}
