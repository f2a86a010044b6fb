// Substitui a biblioteca MessagingToolkit.QRCode (não servida por registro): o codificador de QR Code com os membros
// usados, que passa a codificação ao pacote QRCoder.
using System.Drawing;
using QRCoder;

namespace MessagingToolkit.QRCode.Codec
{
    public class QRCodeEncoder
    {
        // Padrões do MessagingToolkit: correção M, 4 pontos por módulo
        public Bitmap Encode(string conteudo)
        {
            using (QRCodeGenerator gerador = new QRCodeGenerator())
            using (QRCoder.QRCode qr = new QRCoder.QRCode(gerador.CreateQrCode(conteudo, QRCodeGenerator.ECCLevel.M)))
                return qr.GetGraphic(4);
        }
    }
}
namespace MessagingToolkit.QRCode.Codec.Data { }
