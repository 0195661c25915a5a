// Hace la parte de un cliente MIDAS: crea KNmCetra (aqui sin COM) y lo usa por IKNmCetra y Midas.IAppServer.
// Uso: mono Example.exe SERVIDOR SERVICIO USUARIO CLAVE   (ej. localhost:8523 KNmCetra ana clave)
using KNmCetraBD;
using Midas;
using System;
using System.Text;

/// <summary>
/// Runs one client session against an application server given on the command line. It builds a
/// single KNmCetra and uses it through both IKNmCetra and IAppServer. It sets the server address,
/// logs in, chooses company 01 and reads the server date. It then stores a data packet under a
/// provider, reads it back, runs one SQL statement and disposes the object. Set_Appserver must come
/// first, and the program stops with exit code 1 if the login fails.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        KNmCetra l_servidor = new KNmCetra();
        IKNmCetra l_cetra = l_servidor;
        IAppServer l_app = l_servidor;

        // args[0] is host and port and args[1] the service name; with fewer than four arguments
        // the indexing throws.
        l_cetra.Set_Appserver(args[0], args[1]);
        object l_salida;
        string l_error;
        if (l_cetra.ProgramLogin(new object[] { args[2], args[3] }, out l_salida, out l_error) == 1)
        {
            Console.WriteLine("ProgramLogin: " + l_error);
            return 1;
        }
        Console.WriteLine("ProgramLogin: " + string.Join(",", (object[])l_salida));

        l_cetra.AsignaEmpresa(new object[] { "01" });
        Console.WriteLine("AsignaEmpresa: 01");
        Console.WriteLine("BuscarFechaServidor: " + l_cetra.BuscarFechaServidor());

        int l_errores;
        int l_registros;
        object l_owner = null;
        object l_params = DBNull.Value;
        // Against the test server in stubs, AS_GetRecords only finds a provider that an earlier
        // AS_ApplyUpdates stored, so this call has to come before the read.
        object l_resultado = l_app.AS_ApplyUpdates("dspEmpleados", Encoding.UTF8.GetBytes("paquete de datos"), 0, out l_errores, ref l_owner);
        Console.WriteLine("AS_ApplyUpdates: " + l_resultado + " errores " + l_errores);
        // The cast expects the packet to come back as the same byte array that was sent.
        byte[] l_paquete = (byte[])l_app.AS_GetRecords("dspEmpleados", -1, out l_registros, 0, "", ref l_params, ref l_owner);
        Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(l_paquete) + " registros " + l_registros);

        int l_retorno = l_cetra.EjecutarSQL(new object[] { "SELECT 1" }, out l_salida, out l_error);
        Console.WriteLine("EjecutarSQL: " + l_retorno + " " + string.Join(",", (object[])l_salida));

        l_servidor.Dispose();
        Console.WriteLine("Dispose");
        return 0;
    }
}
