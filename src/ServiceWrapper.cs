using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Abre el canal WCF hacia el servidor de aplicaciones: net.tcp://pServidor/pServicio.
    /// El enlace se arma en codigo, pues una DLL COM no tiene .config propio.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        /// <param name="pServidor">Direccion del servidor de aplicaciones (equipo y puerto, ej. localhost:8523)</param>
        /// <param name="pServicio">Nombre del servicio en ese servidor</param>
        public ServiceWrapper(string pServidor, string pServicio)
        {
            NetTcpBinding l_binding = new NetTcpBinding(SecurityMode.None);
            EndpointAddress l_direccion = new EndpointAddress("net.tcp://" + pServidor + "/" + pServicio);
            Channel = new ChannelFactory<T>(l_binding, l_direccion).CreateChannel();
        }
    }
}
