// Stand-in for SUNAT's and the OSEs' SOAP billService (sendBill, sendSummary, sendPack, getStatus),
// which can't be reached here. It checks the WS-Security UsernameToken against --usuario and --clave,
// reads the zipped CPE and answers with a CDR (ApplicationResponse) built from the document's type and cbc:ID.
// Start: dotnet run --project stubs/SunatStub -- --urls https://localhost:8443 --usuario USUARIO --clave CLAVE
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

// Serves every POST path as one SOAP endpoint: the handler loads the envelope, compares its
// UsernameToken with the usuario and clave settings, and dispatches on the local name of the first
// Body child. sendBill answers with its CDR at once, while sendSummary and sendPack build the CDR
// up front and keep it in the in-memory tickets map under a counter seeded from the clock, which
// getStatus only looks up, always reporting statusCode 0. Parse, credential and zip errors come
// back as soap:Client faults with HTTP 500.
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
XNamespace sunat = "http://service.sunat.gob.pe";
XNamespace ar = "urn:oasis:names:specification:ubl:schema:xsd:ApplicationResponse-2";
XNamespace cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
XNamespace cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
var tickets = new ConcurrentDictionary<string, byte[]>();
long ultimoTicket = DateTime.UtcNow.Ticks;

var builder = WebApplication.CreateBuilder(args);
var certificado = X509Certificate2.CreateFromPemFile(Path.Combine(AppContext.BaseDirectory, "localhost.pem"), Path.Combine(AppContext.BaseDirectory, "localhost.key"));
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificado));
var app = builder.Build();
string usuario = app.Configuration["usuario"], clave = app.Configuration["clave"];

app.MapPost("/{**ruta}", async (HttpRequest request) => {
    XElement llamada, token;
    try {
        var sobre = await XDocument.LoadAsync(request.Body, LoadOptions.None, default);
        token = sobre.Descendants(wsse + "UsernameToken").FirstOrDefault();
        llamada = sobre.Descendants(soap + "Body").Elements().First();
    } catch (Exception) {
        return Falla("El mensaje no es un sobre SOAP");
    }
    if (token == null || (string)token.Element(wsse + "Username") != usuario || (string)token.Element(wsse + "Password") != clave)
        return Falla("Usuario o clave incorrectos");
    string Valor(string nombre) => (string)llamada.Element(nombre);
    try {
        switch (llamada.Name.LocalName) {
            case "sendBill":
                return Respuesta(llamada.Name.LocalName, new XElement("applicationResponse", Convert.ToBase64String(Cdr(Valor("fileName"), Valor("contentFile")))));
            case "sendSummary":
            case "sendPack":
                var ticket = Interlocked.Increment(ref ultimoTicket).ToString();
                tickets[ticket] = Cdr(Valor("fileName"), Valor("contentFile"));
                return Respuesta(llamada.Name.LocalName, new XElement("ticket", ticket));
            case "getStatus":
                if (!tickets.TryGetValue(Valor("ticket") ?? "", out var cdr))
                    return Falla("El ticket " + Valor("ticket") + " no existe");
                return Respuesta(llamada.Name.LocalName, new XElement("status", new XElement("content", Convert.ToBase64String(cdr)), new XElement("statusCode", "0")));
            default:
                return Falla("Operacion desconocida: " + llamada.Name.LocalName);
        }
    } catch (ArgumentException e) {
        return Falla(e.Message);
    }
});
app.Run();

byte[] Cdr(string archivo, string contenido) {
    ZipArchive zip;
    try {
        zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(contenido ?? "")));
    } catch (Exception) {
        throw new ArgumentException("El contenido de " + archivo + " no es un archivo zip");
    }
    var entrada = zip.Entries.FirstOrDefault(e => e.Name.EndsWith(".xml")) ?? throw new ArgumentException("El zip " + archivo + " no tiene un archivo .xml");
    XElement documento;
    try {
        using var xml = entrada.Open();
        documento = XElement.Load(xml);
    } catch (Exception) {
        throw new ArgumentException("El XML " + entrada.Name + " no se puede leer");
    }
    var id = (string)documento.Element(cbc + "ID") ?? throw new ArgumentException("El XML " + entrada.Name + " no tiene cbc:ID");
    var tipo = documento.Name.LocalName switch { "Invoice" => "Factura", "CreditNote" => "Nota de Credito", "DebitNote" => "Nota de Debito", var otro => otro };
    var respuesta = new XElement(ar + "ApplicationResponse",
        new XAttribute(XNamespace.Xmlns + "ar", ar), new XAttribute(XNamespace.Xmlns + "cac", cac), new XAttribute(XNamespace.Xmlns + "cbc", cbc),
        new XElement(cbc + "IssueDate", DateTime.Now.ToString("yyyy-MM-dd")),
        new XElement(cac + "DocumentResponse", new XElement(cac + "Response",
            new XElement(cbc + "ReferenceID", id),
            new XElement(cbc + "ResponseCode", "0"),
            new XElement(cbc + "Description", "La " + tipo + " numero " + id + ", ha sido aceptada"))));
    var salida = new MemoryStream();
    using (var cdr = new ZipArchive(salida, ZipArchiveMode.Create))
    using (var xml = cdr.CreateEntry("R-" + Path.GetFileNameWithoutExtension(archivo) + ".xml").Open())
        respuesta.Save(xml);
    return salida.ToArray();
}

IResult Sobre(XElement contenido, int estado) =>
    Results.Text(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", contenido)).ToString(), "text/xml; charset=utf-8", null, estado);

IResult Respuesta(string operacion, XElement resultado) => Sobre(new XElement(sunat + (operacion + "Response"), resultado), 200);

IResult Falla(string texto) => Sobre(new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", texto)), 500);
