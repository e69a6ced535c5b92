using System.Data;
using System.Data.SqlClient;
using System.Net.NetworkInformation;


namespace BLLClass
{
    /// <summary>
    /// Holds an empty DataTable; other activities create it to call Getconectivity, where a result
    /// of 1 is taken as network available.
    /// </summary>
    public class Class1
    {
        DataTable dt = new DataTable();

        // Mono's NetworkInterface.GetIsNetworkAvailable always answers true, so each interface is
        // asked as .NET asks them: one that is up and not the loopback is a network.
        public int Getconectivity()
        {
            foreach (var network in NetworkInterface.GetAllNetworkInterfaces())
                if (network.OperationalStatus == OperationalStatus.Up && network.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    return 1;
            return 0;
        }
    }
}
