using Midas;
using System;
using System.Runtime.InteropServices;

///
/// Este archivo simula las definiciones Com + necesarias para la invocacion (QI)
/// 


namespace KNmCetraBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("1FDD02BB-C489-448B-84A6-9871167501AC"), ProgId("KNmCetraBD.KNmCetra")]
    public class KNmCetra : IKNmCetra, IAppServer, IDisposable
    {
        ServiceReference.IKNmCetraWCF com;
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        string g_servidor;
        string g_servicio;
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        #region IAppServer
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object rs = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return rs == null ? DBNull.Value : rs;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                object rs = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return rs == null ? DBNull.Value : rs;
            }
            catch (System.TimeoutException e)
            {
                this.InicializaServer();
                object rs = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return rs == null ? DBNull.Value : rs;
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }

          
        }


        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
                CommandText = "";
            if (Params is DBNull)
                Params = "";
            object[] l_object;
            if (!(Params is DBNull) && Params is object[])
                l_object = (object[])Params;
            else
            {
                l_object = new object[1];
                l_object[0] = Params;
            }
            try
            {
                object rs = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref l_object, ref OwnerData);
                Params = "";
                return rs;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                object rs = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref l_object, ref OwnerData);
                Params = "";
                return rs;
            }
            catch (System.TimeoutException e)
            {
                this.InicializaServer();
                object rs = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref l_object, ref OwnerData);
                Params = "";
                return rs;
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] l_object;
            if (Data is DBNull)
            {
                l_object = new object[1];
                l_object[0] = "";
            }
            else
                l_object = (object[])Data;

            try
            {
                return com.AS_DataRequest(ProviderName, l_object);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                return com.AS_DataRequest(ProviderName, l_object);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }

        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                this.InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion
        void InicializaServer()
        {
            this.Set_Appserver(g_servidor, g_servicio);
            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }

        #region Metodos
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {

                g_data_in = p_data_in;
                Object[] l_data = (Object[])p_data_in;
                Object[] l_output;

                int l_retorno = com.ProgramLogin(l_data, out l_output, out p_txtError);
                p_data_out = l_output;
                return l_retorno;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 1;
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.Message);
            }
        }

        public int Generic(Object pDataIN, out Object pDataOUT)
        {
            Object[] l_object;
            if (pDataIN is DBNull)
            {
                l_object = new object[1];
                l_object[0] = "";
            }
            else
                l_object = (Object[])pDataIN;
            try
            {
                object[] l_output;
                int l_retorno = com.Generic(l_object, out l_output);
                pDataOUT = l_output;
                return l_retorno;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }

        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void ActualizarSalidas(String pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, String pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {           
            try
            {
                object[] l_object = (Object[])pArrPrograma;
                Object[] l_output;
                com.BuscarPathProgramaArreglo(l_object, pStParams, pStTipUsua, pStCodUsua, out l_output);
                pDataOUT = l_output;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                Object[] l_object = (Object[])pDataIN;
                return com.GenerarRMT(l_object);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                Object[] l_object = (Object[])pDataIN;
                com.AsignaEmpresa(l_object);
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                Object[] l_object = (Object[])pDataIN;
                Object[] l_output;
                int l_retorno = com.EjecutarSQL(l_object, out l_output, out pStError);
                pDataOUT = l_output;
                return l_retorno;
            }
            catch (System.ServiceModel.FaultException e) //Errores de negocio
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                Object[] l_object = (Object[])pDataIN;
                Object[] l_output;
                int l_retorno = com.EjecutarSQL(l_object, out l_output, out pStError);
                pDataOUT = l_output;
                return l_retorno;
            }
            catch (System.TimeoutException)
            {
                this.InicializaServer();
                Object[] l_object = (Object[])pDataIN;
                Object[] l_output;
                int l_retorno = com.EjecutarSQL(l_object, out l_output, out pStError);
                pDataOUT = l_output;
                return l_retorno;
            }
            catch (Exception e) //Errores no controlados
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        public void Set_Appserver(string pServidor, string pServicio)
        {
            g_servidor = pServidor;
            g_servicio = pServicio;
            if (com != null)
                ((System.ServiceModel.IClientChannel)com).Abort();
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmCetraWCF>(pServidor, pServicio).Channel;      
        }

        void OnChannelFaulted(object sender, EventArgs e)
        {
           
        }
        public void Dispose()
        {         
            if (this.com != null)
            {
                if (((System.ServiceModel.IClientChannel)this.com).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((System.ServiceModel.IClientChannel)this.com).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)this.com).Close();
                }
            }
        }
    }
}

namespace KNmCetraBD
{
    #region Proxies de service reference

    namespace ServiceReference
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKNmCetraWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
        public interface IKNmCetraWCF
        {
            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKNmCetraWCF/AS_ApplyUpdatesResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_GetRecords", ReplyAction = "http://kactus/IKNmCetraWCF/AS_GetRecordsResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_DataRequest", ReplyAction = "http://kactus/IKNmCetraWCF/AS_DataRequestResponse")]
            object AS_DataRequest(string ProviderName, object[] Data);


            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKNmCetraWCF/AS_GetProviderNamesResponse")]
            object AS_GetProviderNames();

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_GetParams", ReplyAction = "http://kactus/IKNmCetraWCF/AS_GetParamsResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            object AS_GetParams(string ProviderName, ref object OwnerData);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_RowRequest", ReplyAction = "http://kactus/IKNmCetraWCF/AS_RowRequestResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AS_Execute", ReplyAction = "http://kactus/IKNmCetraWCF/AS_ExecuteResponse")]
            void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);


            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/ProgramLogin", ReplyAction = "http://kactus/IKNmCetraWCF/ProgramLoginResponse")]
            int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/Generic", ReplyAction = "http://kactus/IKNmCetraWCF/GenericResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            int Generic(object[] pDataIN, out object[] pDataOUT);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKNmCetraWCF/BuscarFechaServidorResponse")]
            System.DateTime BuscarFechaServidor();

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKNmCetraWCF/ActualizarSalidasResponse")]
            void ActualizarSalidas(string pStCodProg);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKNmCetraWCF/BuscarPathProgramaArregloResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/GenerarRMT", ReplyAction = "http://kactus/IKNmCetraWCF/GenerarRMTResponse")]
            int GenerarRMT(object[] pDataIN);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKNmCetraWCF/AsignaEmpresaResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            void AsignaEmpresa(object[] pDataIN);

            [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmCetraWCF/EjecutarSQL", ReplyAction = "http://kactus/IKNmCetraWCF/EjecutarSQLResponse")]
            [System.ServiceModel.ServiceKnownType(typeof(object[]))]
            int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        }
    }
    #endregion
    [ComVisible(true)]
    [Guid("61F748F4-9FA0-4504-97A2-C54AD6DF6745")]
    public interface IKNmCetra
    {
        void Set_Appserver(string pServidor,  string pServicio);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(Object pDataIN, out Object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(String pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, String pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }


   
}
