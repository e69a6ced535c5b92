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

        public int Getconectivity()
        {
            return NetworkInterface.GetIsNetworkAvailable() ? 1 : 0;
        }
    }
}
