// Sustituto del servidor de aplicaciones remoto: un host WCF minimo que implementa IKNmCetraWCF para las pruebas
// y el ejemplo. No es el servidor real: responde a partir de lo que recibe y de lo que guardaron llamadas anteriores,
// y no ejecuta SQL. Uso: mono AppServer.exe PUERTO (escucha en net.tcp://localhost:PUERTO/KNmCetra).
using KNmCetraBD.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KNmCetraServicio : IKNmCetraWCF
    {
        // Paquetes y parametros por proveedor, comunes a todas las sesiones
        static readonly Dictionary<string, object> g_paquetes = new Dictionary<string, object>();
        static readonly Dictionary<string, object[]> g_params = new Dictionary<string, object[]>();
        string g_usuario;
        string g_empresa;
        string g_ultimaSalida;

        void ValidaSesion()
        {
            if (g_usuario == null)
                throw new FaultException("La sesion no ha ingresado: llame primero a ProgramLogin");
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string l_usuario = Convert.ToString(pDataIN.ElementAtOrDefault(0));
            string l_clave = Convert.ToString(pDataIN.ElementAtOrDefault(1));
            pDataOUT = null;
            if (l_usuario == "" || l_clave == "")
            {
                pStError = "Usuario y clave son obligatorios";
                return 1;
            }
            g_usuario = l_usuario;
            pDataOUT = new object[] { l_usuario };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidaSesion();
            lock (g_paquetes)
                g_paquetes[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidaSesion();
            lock (g_paquetes)
            {
                if (!g_paquetes.ContainsKey(ProviderName))
                    throw new FaultException("El proveedor " + ProviderName + " no existe");
                g_params[ProviderName] = Params;
                RecsOut = 1;
                return g_paquetes[ProviderName];
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidaSesion();
            object[] l_params;
            lock (g_paquetes)
                g_params.TryGetValue(ProviderName, out l_params);
            return string.Join(",", l_params ?? new object[0]);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidaSesion();
            return Row;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidaSesion();
            return string.Join(",", Data);
        }

        public object AS_GetProviderNames()
        {
            ValidaSesion();
            lock (g_paquetes)
                return string.Join(",", g_paquetes.Keys);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidaSesion();
            OwnerData = CommandText;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidaSesion();
            g_empresa = Convert.ToString(pDataIN.ElementAtOrDefault(0));
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidaSesion();
            if (string.IsNullOrEmpty(pStCodProg))
                throw new FaultException("El codigo de programa es obligatorio");
            g_ultimaSalida = pStCodProg;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidaSesion();
            pDataOUT = new object[] { g_usuario, g_empresa, g_ultimaSalida }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidaSesion();
            return DateTime.Now;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidaSesion();
            return pDataIN.Length;
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidaSesion();
            pDataOUT = pArrPrograma.Select(p => (object)(pStTipUsua + "/" + pStCodUsua + "/" + p + "?" + pStParams)).ToArray();
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            ValidaSesion();
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN.ElementAtOrDefault(0))))
            {
                pDataOUT = null;
                pStError = "La sentencia SQL esta vacia";
                return 1;
            }
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }
    }

    public static class Program
    {
        /// <summary>Abre el host en net.tcp://localhost:pPuerto/KNmCetra con el enlace de ServiceWrapper.</summary>
        public static ServiceHost Iniciar(int pPuerto)
        {
            ServiceHost l_host = new ServiceHost(typeof(KNmCetraServicio));
            l_host.AddServiceEndpoint(typeof(IKNmCetraWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + pPuerto + "/KNmCetra");
            l_host.Open();
            return l_host;
        }

        static void Main(string[] args)
        {
            Iniciar(int.Parse(args[0]));
            Console.WriteLine("Servidor de aplicaciones de prueba en net.tcp://localhost:" + args[0] + "/KNmCetra");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
