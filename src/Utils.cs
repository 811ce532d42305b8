using System;
using System.Net;
using Gma.QrCodeNet.Encoding;
using System.Collections.Generic;
using MFiles;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MFiles
{
    class Utils
    {
        public static IPAddress CalculateBroadcastAddress(IPAddress ipAddress, IPAddress subnetMask)
        {
            byte[] ipAdressBytes = ipAddress.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];

            // The mask must have at least as many bytes as the address, or indexing it throws.
            for (int i = 0; i < ipAdressBytes.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | ~subnetMaskBytes[i]);
            }
            return new IPAddress(broadcastAddress);
        }

        public static List<IPAddress> GetIPV4AddressList(bool broadcast)
        {

            NetworkInterface[] networkInterfaceArry = NetworkInterface.GetAllNetworkInterfaces();
            // Several addresses on one subnet yield the same broadcast address, which the set
            // keeps once.
            HashSet<IPAddress> ipHashSet = new HashSet<IPAddress>();
            foreach (NetworkInterface networkInterface in networkInterfaceArry)
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    IPInterfaceProperties iPInterfaceProperties = networkInterface.GetIPProperties();
                    foreach (UnicastIPAddressInformation unicastIPAddressInformation in iPInterfaceProperties.UnicastAddresses)
                    {
                        try
                        {
                            // IPv6 entries and entries without an IPv4 mask are skipped.
                            if (unicastIPAddressInformation.Address != null && unicastIPAddressInformation.IPv4Mask != null && unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                if (broadcast)
                                {
                                    IPAddress ipAddress = Utils.CalculateBroadcastAddress(unicastIPAddressInformation.Address, unicastIPAddressInformation.IPv4Mask);
                                    ipHashSet.Add(ipAddress);
                                }
                                else
                                {
                                    ipHashSet.Add(unicastIPAddressInformation.Address);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception on one address is logged, and the loop moves on to the
                            // rest.
                            Console.WriteLine(e);
                        }
                    }
                }
            }
            {
                IPAddress localhost = IPAddress.Parse("127.0.0.1");
                ipHashSet.Remove(localhost);
            }
            // The list follows the set's enumeration order, not interface order.
            return ipHashSet.ToList();
        }

        public static String GetHostName()
        {
            String hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Any failure to read the name falls back to this value.
                hostName = "localhost";
            }
            return hostName;
        }
    }
}
