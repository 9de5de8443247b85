/*
 * Runs the EnvioCPE program and its WCF clients against the SunatStub process over HTTPS. Servidor
 * starts the stub once for the test class on a free local port and waits until it accepts TCP
 * connections, and each test gets its own temporary folder for the XML and the CDR. Tests drive
 * the program through its entry point with console output captured, or call the proxy classes and
 * Util helpers directly. They check the CDR fields that the stub derives from the document's root
 * element and cbc:ID.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace EnvioCPE.Tests {
    // Starts the stand-in of stubs/SunatStub on a free port of localhost, and stops it after the tests.
    public class Servidor : IDisposable {
        /// <summary>
        /// These values are passed to the stub as --usuario and --clave, so the stub accepts only
        /// this pair; tests that need a rejected login change the password alone.
        /// </summary>
        public const string Usuario = "20100066603MODDATOS", Clave = "moddatos";
        public readonly string Url;
        readonly Process proceso;

        public Servidor() {
            int puerto = PuertoLibre();
            Url = "https://localhost:" + puerto + "/ol-ti-itcpfegem/billService";
            var bin = new DirectoryInfo(AppContext.BaseDirectory);
            // Mirrors the test's own output folder onto the stub's. From
            // tests/EnvioCPE.Tests/bin/<config>/<framework>, five ".." steps reach the repository
            // root, and Parent.Name and Name supply <config> and <framework>, so the stub must
            // already be built with the same configuration and target framework.
            var stub = Path.Combine(bin.FullName, "../../../../../stubs/SunatStub/bin", bin.Parent.Name, bin.Name, "SunatStub.dll");
            proceso = Process.Start("dotnet", new[] { stub, "--urls", "https://localhost:" + puerto, "--usuario", Usuario, "--clave", Clave, "--Logging:LogLevel:Default=Warning" });
            // Polls every 200 ms until a TCP connect succeeds, which ends the constructor. The
            // exception filter swallows a SocketException only while under 60 seconds have passed
            // and the process is still running; after that the exception escapes and the fixture
            // fails.
            for (var espera = Stopwatch.StartNew(); ; Thread.Sleep(200)) {
                try { using var cliente = new TcpClient("localhost", puerto); return; }
                catch (SocketException) when (espera.Elapsed.TotalSeconds < 60 && !proceso.HasExited) { }
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS choose an unused port, and stopping the listener releases it
        /// again. It is also used to get a port with no server behind it.
        /// </summary>
        public static int PuertoLibre() {
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return puerto;
        }

        public void Dispose() {
            // Passing true kills the whole process tree, including any child that dotnet started
            // for the stub.
            proceso.Kill(true);
            proceso.WaitForExit();
        }
    }

    /// <summary>
    /// IClassFixture shares one Servidor across every test in this class, while xUnit builds a new
    /// instance per test, so each test gets a fresh carpeta that Dispose deletes recursively.
    /// </summary>
    public class EnvioCPETests : IClassFixture<Servidor>, IDisposable {
        readonly Servidor servidor;
        readonly string carpeta = Directory.CreateTempSubdirectory("EnvioCPE").FullName;

        public EnvioCPETests(Servidor servidor) {
            this.servidor = servidor;
        }

        public void Dispose() => Directory.Delete(carpeta, true);

        /// <summary>
        /// Builds the smallest UBL document the stub accepts: a root in the namespace of its own
        /// name plus a cbc:ID. For ("Invoice", "F001-1"), the stub names it "Factura" in the CDR
        /// description.
        /// </summary>
        static byte[] Documento(string raiz, string id) => Encoding.UTF8.GetBytes(
            $"<{raiz} xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:{raiz}-2\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"><cbc:ID>{id}</cbc:ID></{raiz}>");

        /// <summary>
        /// Calls the Main of the assembly that holds ProxyOSE with the given args and returns
        /// everything it printed. Console.Out is restored in the finally block, so a throwing Main
        /// does not leave later tests writing into this buffer.
        /// </summary>
        static string EjecutarMain(params string[] args) {
            var salida = new StringWriter();
            var antes = Console.Out;
            Console.SetOut(salida);
            try {
                typeof(ProxyOSE).Assembly.EntryPoint.Invoke(null, new object[] { args });
            } finally {
                Console.SetOut(antes);
            }
            return salida.ToString();
        }

        /// <summary>
        /// Arguments follow the usage line checked below: XML path, send name, URL, user, password
        /// and the CDR folder, which is carpeta.
        /// </summary>
        string EnviarFactura(string url, string clave) {
            var xml = Path.Combine(carpeta, "20100066603-01-F001-1.xml");
            File.WriteAllBytes(xml, Documento("Invoice", "F001-1"));
            return EjecutarMain(xml, "20100066603-01-F001-1", url, Servidor.Usuario, clave, carpeta);
        }

        [Fact]
        public void ConMenosDeSeisArgumentosMuestraElUso() {
            Assert.Contains("Ingrese : [RutaXML] [NombreEnvio] [URL Envio] [usuario] [passWord] [RutaCDR]", EjecutarMain("a.xml", "b"));
        }

        [Fact]
        public void EnviaLaFacturaYGuardaElCdrEnRutaCDR() {
            var salida = EnviarFactura(servidor.Url, Servidor.Clave);
            // The stub always answers ResponseCode 0, and its description is built from the
            // Invoice root and the ID F001-1.
            Assert.Contains("Codigo : ---> 0" + Environment.NewLine, salida);
            Assert.Contains("Mensaje ---> La Factura numero F001-1, ha sido aceptada", salida);
            var cdr = new XmlDocument();
            // The stub names the CDR entry "R-" plus the sent file name without its extension, and
            // the program is expected to write that XML into RutaCDR.
            cdr.Load(Path.Combine(carpeta, "R-20100066603-01-F001-1.xml"));
            Assert.Equal("ApplicationResponse", cdr.DocumentElement.LocalName);
            Assert.Contains("<cbc:ReferenceID>F001-1</cbc:ReferenceID>", cdr.OuterXml);
        }

        [Fact]
        public void ClaveErradaImprimeLaFaultException() {
            var salida = EnviarFactura(servidor.Url, "errada");
            // The text comes from the stub's credential check, and its soap:Client faultcode shows
            // up as "Client".
            Assert.Contains("FaultException: FaultException - Usuario o clave incorrectos", salida);
            Assert.Contains("Codigo : ---> Client", salida);
            Assert.Contains("Termino de Generar el UPLSTAT EXCEPCION", salida);
        }

        [Fact]
        public void SinServidorImprimeCodigo999() {
            // PuertoLibre returns a port that was just released, so nothing listens there and the
            // connection fails.
            Assert.Contains("Codigo : ---> 999", EnviarFactura("https://localhost:" + Servidor.PuertoLibre() + "/billService", Servidor.Clave));
        }

        [Fact]
        public void ProxyFacturasNotasAsociadasEnviaLaNotaDeCredito() {
            var proxy = new ProxyFacturasNotasAsociadas(servidor.Url, Servidor.Usuario, Servidor.Clave, "20100066603-07-FC01-1");
            var cdr = Encoding.UTF8.GetString(Util.Descomprimir(proxy.SendBill(Documento("CreditNote", "FC01-1"))));
            Assert.Contains("<cbc:ReferenceID>FC01-1</cbc:ReferenceID>", cdr);
            Assert.Contains("<cbc:ResponseCode>0</cbc:ResponseCode>", cdr);
        }

        [Fact]
        public void BillServiceClientDaTicketsYSuEstado() {
            // TransportWithMessageCredential sends the UsernameToken in the SOAP header over
            // HTTPS, which is what the stub checks.
            var bind = new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential);
            bind.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            var client = new WsPer_Ret.billServiceClient(bind, new EndpointAddress(servidor.Url));
            client.ClientCredentials.UserName.UserName = Servidor.Usuario;
            client.ClientCredentials.UserName.Password = Servidor.Clave;
            var elements = client.Endpoint.Binding.CreateBindingElements();
            // The stub's reply carries no security header, so WCF has to be allowed to accept an
            // unsecured response.
            elements.Find<SecurityBindingElement>().EnableUnsecuredResponse = true;
            client.Endpoint.Binding = new CustomBinding(elements);

            // partyType is sent empty; the stub does not read it.
            var resumen = client.sendSummary("20100066603-RC-20261210-1.zip", Util.crearZip(Documento("SummaryDocuments", "RC-20261210-1"), "20100066603-RC-20261210-1.xml"), "");
            var paquete = client.sendPack("20100066603-LT-20261210-1.zip", Util.crearZip(Documento("Invoice", "B001-7"), "20100066603-03-B001-7.xml"), "");
            // Each ticket must be resolvable afterwards, and its stored CDR must reference the ID
            // of the document that was zipped for it.
            foreach (var (ticket, id) in new[] { (resumen, "RC-20261210-1"), (paquete, "B001-7") }) {
                var estado = client.getStatus(ticket);
                Assert.Equal("0", estado.statusCode);
                Assert.Contains("<cbc:ReferenceID>" + id + "</cbc:ReferenceID>", Encoding.UTF8.GetString(Util.Descomprimir(estado.content)));
            }
        }

        [Fact]
        public void DescomprimirTomaElXmlAunqueElZipTengaUnaCarpeta() {
            var zip = new MemoryStream();
            using (var archivo = new ZipArchive(zip, ZipArchiveMode.Create, true)) {
                // The folder entry comes first, so Descomprimir has to skip it and return the .xml
                // entry's content.
                archivo.CreateEntry("dummy/");
                using (var xml = new StreamWriter(archivo.CreateEntry("R-20100066603-01-F001-1.xml").Open()))
                    xml.Write("<ApplicationResponse/>");
            }
            Assert.Equal("<ApplicationResponse/>", Encoding.UTF8.GetString(Util.Descomprimir(zip.ToArray())));
        }
    }
}
