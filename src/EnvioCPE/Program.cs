/*
 * Sends one XML document given on the command line to a SOAP billing service and saves the XML
 * that comes back. Main reads the file, ProxyOSE.SendBill zips it under the send name with
 * Util.crearZip and posts it through a WCF client, and Util.Descomprimir pulls the XML entry out
 * of the returned zip. Main then reads the response code and description with XPath, prints them
 * and writes the XML to the target folder. Both proxy classes change process-wide
 * ServicePointManager settings on every call and take their timeouts from the MinutosEspera app
 * setting. Failures inside the send are printed to the console rather than rethrown.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;

namespace EnvioCPE {
    class Program {
        static void Main(string[] args) {
            // With fewer than six arguments only the usage line is printed; any arguments after
            // the sixth are ignored.
            if (args.Length < 6) {
                Console.WriteLine("Ingrese : [RutaXML] [NombreEnvio] [URL Envio] [usuario] [passWord] [RutaCDR]");
            } else {
                string RutaXmlFacturacion = args[0];
                string NombreEnvio = args[1];
                string sunatUrl = args[2];
                string usuario = args[3];
                string pass = args[4];
                string rutaDestinoCDR = args[5];

                string mensaje = "";
                string codigo = "";

                // This read sits outside the try, so a missing input file throws out of Main
                // instead of reaching the catch blocks below.
                var contentFactura = System.IO.File.ReadAllBytes(RutaXmlFacturacion);
                byte[] CdrXmlData = null;
                var oServicio = new ProxyOSE(sunatUrl,usuario, pass, NombreEnvio);
                byte[] applicationBytes = null;
                try{
                    applicationBytes = oServicio.SendBill(contentFactura);
                    // Descomprimir returns the last zip entry whose name contains ".xml". If no
                    // entry matches, the Open call inside it throws, and that ends in the 999
                    // branch below.
                    CdrXmlData = Util.Descomprimir(applicationBytes);
                    using (MemoryStream stream = new MemoryStream(CdrXmlData)){
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();doc.Load(stream);
                        System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
                        nsmgr.AddNamespace("ar", "urn:oasis:names:specification:ubl:schema:xsd:ApplicationResponse-2");
                        nsmgr.AddNamespace("ext", "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2");
                        nsmgr.AddNamespace("cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                        nsmgr.AddNamespace("cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                        nsmgr.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
                        nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                        // If either node is absent, SelectSingleNode returns null and InnerText
                        // throws. The general catch then prints code 999, and no response file is
                        // written.
                        codigo= doc.SelectSingleNode("//cac:DocumentResponse/cac:Response/cbc:ResponseCode", nsmgr).InnerText;
                        mensaje = doc.SelectSingleNode("//cac:DocumentResponse/cac:Response/cbc:Description", nsmgr).InnerText;
                    }
                    Console.WriteLine("Codigo : ---> " + codigo);
                    Console.WriteLine("Mensaje ---> " + mensaje);
                    // The file is written only after both values were read. For example,
                    // NombreEnvio "ABC" gives R-ABC.xml in rutaDestinoCDR, and an existing file of
                    // that name is overwritten.
                    File.WriteAllBytes(Path.Combine(rutaDestinoCDR, string.Format("R-{0}.xml",NombreEnvio)), CdrXmlData);
                }
                catch(FaultException<string> ex){
                    Console.WriteLine("FaultException: " + ex.GetType().Name + " - " + ex.Message);
                    Console.WriteLine("Codigo : ---> " + ex.Reason.ToString());
                    Console.WriteLine("Mensaje ---> " + ex.Detail);
                    Console.WriteLine("Termino de Generar el UPLSTAT EXCEPCION" );
                }
                catch(FaultException ex){
                    Console.WriteLine("FaultException: " + ex.GetType().Name + " - " + ex.Message);
                    Console.WriteLine("Codigo : ---> " + ex.Code.Name.ToString());
                    Console.WriteLine("Mensaje ---> " + ex.Message.ToString());
                    Console.WriteLine("Termino de Generar el UPLSTAT EXCEPCION");
                }
                catch (Exception e){
                    Console.WriteLine("Codigo : ---> 999");
                    Console.WriteLine("Mensaje ---> " + e.Message.ToString());
                    Console.WriteLine("Termino de Generar el UPLSTAT EXCEPCION");
                }
            }
        }
    }
    /// <summary>
    /// Sets up the connection the same way as ProxyOSE but uses WsPer_Ret.billServiceClient, trims
    /// the URL and user, and sends an empty partyType.
    /// </summary>
    public class ProxyFacturasNotasAsociadas{
        public string lsSunatUrl{get;set;}
        public string lsPasswordSunat{get;set;}
        public string lsUsuarioSunat { get; set; }
        public string lsnombreFile { get; set; }

        public ProxyFacturasNotasAsociadas(string pURL, string pUsuario, string pPassword,string nombreFile){
            lsSunatUrl = pURL;
            lsPasswordSunat = pPassword;
            lsUsuarioSunat = pUsuario;
            lsnombreFile = nombreFile;
        }
        public byte[] SendBill(byte[] XmlEnvio){
            WsPer_Ret.statusResponse rspta = new WsPer_Ret.statusResponse();
            // These static settings apply to every HTTP connection in the process and stay in
            // force after the call returns.
            System.Net.ServicePointManager.UseNagleAlgorithm = true;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.CheckCertificateRevocationList = true;

            var bind = new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential);
            // This replaces any earlier process-wide callback and accepts the server certificate
            // only when SslPolicyErrors is None.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            // MinutosEspera is read as minutes through Convert.ToInt16. "5" gives five minutes, a
            // missing key converts to 0 minutes, text that is not a number throws FormatException,
            // and a value above 32767 throws OverflowException.
            bind.OpenTimeout = new TimeSpan(0, Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["MinutosEspera"]), 0);
            bind.SendTimeout = new TimeSpan(0, Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["MinutosEspera"]), 0);

            // With TransportWithMessageCredential, the user name and password travel in the SOAP
            // security header over an HTTPS transport.
            bind.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            bind.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
            var endpoint = new EndpointAddress(lsSunatUrl.Trim());
            var client = new EnvioCPE.WsPer_Ret.billServiceClient(bind, endpoint);
            client.ClientCredentials.UserName.UserName = lsUsuarioSunat.Trim();
            client.ClientCredentials.UserName.Password = lsPasswordSunat;

            // The binding elements are copied and the security element is set to accept a reply
            // without a security header. The copy is then wrapped in a CustomBinding that replaces
            // the endpoint binding, which has to happen before the first call opens the channel.
            var elements = client.Endpoint.Binding.CreateBindingElements();
            elements.Find<System.ServiceModel.Channels.SecurityBindingElement>().EnableUnsecuredResponse = true;
            client.Endpoint.Binding = new System.ServiceModel.Channels.CustomBinding(elements);

            string mensaje = string.Empty;
            string codigo = string.Empty;
            string xml = string.Empty;
                
            // For lsnombreFile "ABC", the zip holds one entry ABC.xml and is sent under the name
            // ABC.zip. The returned bytes are the zipped reply.
            var zip = Util.crearZip(XmlEnvio, lsnombreFile + ".xml");
            return client.sendBill(lsnombreFile + ".zip", zip, "");
        }
    }
    /// <summary>
    /// Same setup sequence as ProxyFacturasNotasAsociadas, but it targets the WsOSE client, whose
    /// sendBill takes only a file name and content. The URL and user are passed without trimming.
    /// </summary>
    public class ProxyOSE{
        public string lsSunatUrl{get;set;}
        public string lsPasswordSunat{get;set;}
        public string lsUsuarioSunat { get; set; }
        public string lsnombreFile { get; set; }
        public ProxyOSE(string pURL, string pUsuario, string pPassword,string nombreFile){
            lsSunatUrl = pURL;
            lsPasswordSunat = pPassword;
            lsUsuarioSunat = pUsuario;
            lsnombreFile = nombreFile;
        }
        public byte[] SendBill(byte[] XmlEnvio){
            System.Net.ServicePointManager.UseNagleAlgorithm = true;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.CheckCertificateRevocationList = true;
           
            var bind = new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential);
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            bind.OpenTimeout = new TimeSpan(0, Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["MinutosEspera"]), 0);
            bind.SendTimeout = new TimeSpan(0, Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["MinutosEspera"]), 0);
            bind.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            bind.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
            var endpoint = new EndpointAddress(lsSunatUrl);
            var client = new EnvioCPE.WsOSE.IbillServiceClient(bind, endpoint);
            client.ClientCredentials.UserName.UserName = lsUsuarioSunat;
            client.ClientCredentials.UserName.Password = lsPasswordSunat;
            var elements = client.Endpoint.Binding.CreateBindingElements();
            elements.Find<System.ServiceModel.Channels.SecurityBindingElement>().EnableUnsecuredResponse = true;
            client.Endpoint.Binding = new System.ServiceModel.Channels.CustomBinding(elements);
            string mensaje = string.Empty;
            string codigo = string.Empty;
            string xml = string.Empty;                
            var zip = Util.crearZip(XmlEnvio, lsnombreFile + ".xml");
            // These console lines come before and after the service call; the second is printed
            // only if sendBill returns.
            System.Console.WriteLine("CPE: "+lsnombreFile);
            byte[] content = client.sendBill(lsnombreFile + ".zip", zip);

            System.Console.WriteLine("Termino de Generar el UPLSTAT");
            return content;
        }
    }
    /// <summary>
    /// A plain holder for response fields; it has no behaviour of its own.
    /// </summary>
    public class statusResponseBE{
        public byte[] content{ set; get; }
        public string statusCode { set; get; }
        public string CodigoError { set; get; }
        public string ticket { set; get; }
        public string mensajeError { set; get; }
        public byte[] uplStat { set; get; }
        public int EstadoProceso { set; get; }
    }
    public class Util{
        /// <summary>
        /// Builds an in-memory zip that holds a single entry named nombreArchivo with the given
        /// bytes, using optimal compression.
        /// </summary>
        public static byte[] crearZip(byte[] archivo, string nombreArchivo){
            byte[] buffer;
            using (MemoryStream ms = new MemoryStream()){
                // leaveOpen true keeps ms usable after the archive is disposed. Entry names are
                // encoded as ISO-8859-1.
                using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true, System.Text.Encoding.GetEncoding("ISO-8859-1"))){
                    var entry = zip.CreateEntry(nombreArchivo, System.IO.Compression.CompressionLevel.Optimal);
                    using (var entryStream = entry.Open()){
                        using (MemoryStream sourceStream = new MemoryStream(archivo)){
                            sourceStream.CopyTo(entryStream);
                        }
                    }
                }
                // ToArray runs only after the archive is disposed, because ZipArchive writes its
                // central directory on dispose. Reading earlier would give an incomplete zip.
                buffer = ms.ToArray();
            }
            return buffer;
        }
        /// <summary>
        /// Reads a zip from the given bytes and returns the uncompressed bytes of one XML entry.
        /// </summary>
        public static byte[] Descomprimir(byte[] data){
            byte[] output = null;
            using (var inputStream = new MemoryStream(data)){
            using (var archive = new System.IO.Compression.ZipArchive(inputStream, System.IO.Compression.ZipArchiveMode.Read, false, System.Text.Encoding.GetEncoding("ISO-8859-1"))){
                System.IO.Compression.ZipArchiveEntry fileXml = null;
                // The loop does not stop at a match, so the last matching entry wins. Contains is
                // case-sensitive and matches ".xml" anywhere in the name, so "a.xml.bak" is picked
                // but "A.XML" is not.
                foreach (var entry in archive.Entries){
                    if (entry.Name.Contains(".xml")){
                        fileXml = entry;
                    }
                }
                using (Stream stream = fileXml.Open()){
                    using (var streamOut = new MemoryStream()){
                        stream.CopyTo(streamOut);
                        output = streamOut.ToArray();
                    }}
                return output;
            }
            }
        }
    }
}
