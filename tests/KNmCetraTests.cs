/*
 * These xUnit tests drive KNmCetra against the test WCF server from stubs, running in the same
 * process. ServidorFixture starts that server once for the test class on a free port, and its
 * Reinicia method restarts the server to break open client channels. xUnit builds a new
 * KNmCetraTests for every test, so each test gets its own KNmCetra, pointed at that port and
 * logged in as ana. The server keeps packets in static dictionaries that every test shares, so
 * each test uses its own provider name.
 */
using KNmCetraBD;
using Midas;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Xunit;

public class ServidorFixture : IDisposable
{
    public int g_puerto;
    public ServiceHost g_host;

    public ServidorFixture()
    {
        // Port 0 makes the system choose a free port. The test reads that port from LocalEndpoint,
        // then stops the listener so the host can bind the same port.
        TcpListener l_libre = new TcpListener(IPAddress.Loopback, 0);
        l_libre.Start();
        g_puerto = ((IPEndPoint)l_libre.LocalEndpoint).Port;
        l_libre.Stop();
        g_host = AppServer.Program.Iniciar(g_puerto);
    }

    /// <summary>
    /// Closing and reopening the host drops all sessions, including their logins, so existing
    /// client channels stop working. The static packet store survives the restart because the
    /// server type stays loaded.
    /// </summary>
    public void Reinicia()
    {
        g_host.Close();
        g_host = AppServer.Program.Iniciar(g_puerto);
    }

    public void Dispose()
    {
        g_host.Abort();
    }
}

public class KNmCetraTests : IClassFixture<ServidorFixture>
{
    readonly ServidorFixture g_servidor;
    /// <summary>
    /// Each test has its own instance, so Dispose_CierraElCanal does not affect the other tests.
    /// </summary>
    readonly KNmCetra g_cetra = new KNmCetra();
    readonly IKNmCetra g_com;
    readonly IAppServer g_app;
    /// <summary>
    /// OwnerData is passed by ref to every IAppServer call. After AS_Execute it holds the command
    /// text that the server wrote into it.
    /// </summary>
    object g_owner;

    public KNmCetraTests(ServidorFixture pServidor)
    {
        g_servidor = pServidor;
        g_com = g_cetra;
        g_app = g_cetra;
        g_com.Set_Appserver("localhost:" + pServidor.g_puerto, "KNmCetra");
        object l_salida;
        string l_error;
        // Every test starts logged in, because the server rejects any call made before
        // ProgramLogin.
        Assert.Equal(0, g_com.ProgramLogin(new object[] { "ana", "clave" }, out l_salida, out l_error));
        Assert.Equal(new object[] { "ana" }, (object[])l_salida);
    }

    /// <summary>
    /// Reads with Count -1 and a null CommandText. The test server always reports 1 record.
    /// </summary>
    object GetRecords(string pProveedor, ref object pParams)
    {
        int l_registros;
        object l_paquete = g_app.AS_GetRecords(pProveedor, -1, out l_registros, 0, null, ref pParams, ref g_owner);
        Assert.Equal(1, l_registros);
        return l_paquete;
    }

    [Fact]
    public void Login_VacioDevuelveElErrorDelServidor()
    {
        // A separate instance is used so that its failed login leaves the g_cetra session alone.
        KNmCetra l_otro = new KNmCetra();
        l_otro.Set_Appserver("localhost:" + g_servidor.g_puerto, "KNmCetra");
        object l_salida;
        string l_error;
        Assert.Equal(1, l_otro.ProgramLogin(new object[] { "", "clave" }, out l_salida, out l_error));
        Assert.Equal("Usuario y clave son obligatorios", l_error);

        // Una falla de comunicacion durante el ingreso no es un ingreso correcto
        g_servidor.Reinicia();
        Assert.Equal(1, g_com.ProgramLogin(new object[] { "ana", "clave" }, out l_salida, out l_error));
    }

    [Fact]
    public void Proveedor_GuardaYDevuelveElPaquete()
    {
        byte[] l_delta = { 1, 2, 3, 250 };
        int l_errores;
        // The server returns null here, and KNmCetra hands it back as DBNull.Value.
        Assert.Equal(DBNull.Value, g_app.AS_ApplyUpdates("dspDatos", l_delta, 0, out l_errores, ref g_owner));
        Assert.Equal(0, l_errores);
        // The names come back comma-joined. Contains is used because other tests add their own
        // providers to the shared store.
        Assert.Contains("dspDatos", ((string)g_app.AS_GetProviderNames()).Split(','));

        object l_params = new object[] { "a", 7 };
        // The bytes come back unchanged, including 250.
        Assert.Equal(l_delta, (byte[])GetRecords("dspDatos", ref l_params));
        // The server saved the array {"a", 7} during the read, and AS_GetParams joins it as "a,7".
        Assert.Equal("a,7", g_app.AS_GetParams("dspDatos", ref g_owner));
        Assert.Equal("fila", g_app.AS_RowRequest("dspDatos", "fila", 0, ref g_owner));
        Assert.Equal("x,y", g_app.AS_DataRequest("dspDatos", new object[] { "x", "y" }));
        g_app.AS_Execute("dspDatos", "UPDATE T", ref l_params, ref g_owner);
        Assert.Equal("UPDATE T", g_owner);
    }

    [Fact]
    public void ReglasDeValores_DBNullYValorSimple()
    {
        int l_errores;
        g_app.AS_ApplyUpdates("dspReglas", new byte[] { 9 }, 0, out l_errores, ref g_owner);
        object l_params = DBNull.Value;
        GetRecords("dspReglas", ref l_params);
        // A DBNull params value comes back as "", and the server saw nothing to join.
        Assert.Equal("", l_params);
        Assert.Equal("", g_app.AS_GetParams("dspReglas", ref g_owner));
        l_params = "solo";
        GetRecords("dspReglas", ref l_params);
        Assert.Equal("", l_params);
        // A single value reaches the server as a one-element array, so the join gives just "solo".
        // The ref value again comes back as "".
        Assert.Equal("solo", g_app.AS_GetParams("dspReglas", ref g_owner));

        Assert.Equal("", g_app.AS_DataRequest("dspReglas", DBNull.Value));
        object l_salida;
        // DBNull arrives as a one-element array holding "". Generic therefore returns length 1,
        // and output item 3 is "", following user, company and last program.
        Assert.Equal(1, g_com.Generic(DBNull.Value, out l_salida));
        Assert.Equal("", ((object[])l_salida)[3]);
    }

    [Fact]
    public void EmpresaYDemasLlamadas()
    {
        g_com.AsignaEmpresa(new object[] { "01" });
        g_com.ActualizarSalidas("NM100");
        object l_salida;
        Assert.Equal(1, g_com.Generic(new object[] { "p" }, out l_salida));
        // Generic echoes the per-session user, company and last program, then the input items.
        Assert.Equal(new object[] { "ana", "01", "NM100", "p" }, (object[])l_salida);

        // Client and server share one clock here, so a one-minute tolerance is enough.
        Assert.True(Math.Abs((g_com.BuscarFechaServidor() - DateTime.Now).TotalMinutes) < 1);
        g_com.BuscarPathProgramaArreglo(new object[] { "NM1", "NM2" }, "x=1", "A", "ana", out l_salida);
        // Each path is built as user type/user code/program?params.
        Assert.Equal(new object[] { "A/ana/NM1?x=1", "A/ana/NM2?x=1" }, (object[])l_salida);
        Assert.Equal(3, g_com.GenerarRMT(new object[] { 1, 2, 3 }));

        string l_error;
        Assert.Equal(0, g_com.EjecutarSQL(new object[] { "SELECT 1" }, out l_salida, out l_error));
        Assert.Equal(new object[] { "SELECT 1" }, (object[])l_salida);
        // An empty statement gives 1 and the server message instead of an exception.
        Assert.Equal(1, g_com.EjecutarSQL(new object[] { "" }, out l_salida, out l_error));
        Assert.Equal("La sentencia SQL esta vacia", l_error);
    }

    [Fact]
    public void Fallas_LlevanElMensajeDelServidor()
    {
        object l_params = DBNull.Value;
        // The server raises FaultException, which reaches the caller as a COMException with the
        // same message.
        Assert.Contains("El proveedor dspNoExiste no existe", Assert.Throws<COMException>(() => GetRecords("dspNoExiste", ref l_params)).Message);
        Assert.Contains("El codigo de programa es obligatorio", Assert.Throws<COMException>(() => g_com.ActualizarSalidas("")).Message);
    }

    // Bajo Mono la primera llamada por el canal viejo lanza TimeoutException y las siguientes IOException:
    // por eso cada operacion va primera tras su propio reinicio.
    [Fact]
    public void Reconexion_TrasReiniciarElServidor()
    {
        int l_errores;
        g_app.AS_ApplyUpdates("dspReconexion", new byte[] { 5 }, 0, out l_errores, ref g_owner);
        g_servidor.Reinicia();
        object l_params = DBNull.Value;
        // The packet stored before the restart is still present. Success also shows that the
        // client reopened the channel and logged in again, since a new session refuses calls
        // before ProgramLogin.
        Assert.Equal(new byte[] { 5 }, (byte[])GetRecords("dspReconexion", ref l_params));

        g_servidor.Reinicia();
        object l_salida;
        string l_error;
        Assert.Equal(0, g_com.EjecutarSQL(new object[] { "SELECT 1" }, out l_salida, out l_error));

        g_servidor.Reinicia();
        // Unlike the two calls above, Generic after a restart surfaces as a COMException.
        Assert.Throws<COMException>(() => g_com.Generic(new object[] { "p" }, out l_salida));
    }

    [Fact]
    public void Dispose_CierraElCanal()
    {
        g_cetra.Dispose();
        // Once disposed, a call raises COMException.
        Assert.Throws<COMException>(() => g_com.BuscarFechaServidor());
    }
}
