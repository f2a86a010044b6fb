/*
 * Stores, fetches and deletes product and customer images through wsConsumirImagens. It checks
 * that each image comes back resized to a fixed square, that a deleted image fetches as null, and
 * that a second delete returns false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Imagens de produtos e clientes por wsConsumirImagens, contra o substituto stubs/imagens_servidor.py
    public class ImagensTests
    {
        // Uma foto de 600 x 600 em base64 passa do limite de um campo de FormUrlEncodedContent (65.519 caracteres)
        [Fact]
        public void Imagem_do_produto_guardada_buscada_e_removida()
        {
            Ambiente.Preparar();
            Ge_00_00.ConexaoUtilizar = 1;
            var ws = new wsConsumirImagens();
            var foto = new Bitmap(700, 500);
            // The fixed seed gives the same random noise on every run. Noisy pixels keep the
            // encoded photo large, past the form-field limit noted above.
            var sorteio = new Random(1);
            for (int x = 0; x < 700; x++)
                for (int y = 0; y < 500; y++) foto.SetPixel(x, y, Color.FromArgb(sorteio.Next(256), sorteio.Next(256), sorteio.Next(256)));
            Assert.NotNull(ws.AdicionarImagemProduto("777", new PictureBox { Image = foto }));
            // The 700 x 500 input is expected back as 600 x 600.
            Assert.Equal(new Size(600, 600), ws.ConsultarImagemProduto("777").Size);
            Assert.True(ws.RemoverImagemProduto("777"));
            Assert.Null(ws.ConsultarImagemProduto("777"));
            Assert.False(ws.RemoverImagemProduto("777"));
        }

        // A foto do cliente é escolhida na janela de abrir arquivo
        [Fact]
        public void Imagem_do_cliente_guardada_buscada_e_removida()
        {
            Ambiente.Preparar();
            Ge_00_00.ConexaoUtilizar = 1;
            var ws = new wsConsumirImagens();
            string arquivo = Path.Combine(Path.GetTempPath(), "cliente_wt_foto.png");
            new Bitmap(300, 200).Save(arquivo);
            // Caixas.Abrir answers the open-file dialog with the PNG saved above. The dialog is
            // needed only while adding, so the using scope ends there.
            using (var caixas = new Caixas { Formulario = Caixas.Abrir(arquivo) })
                Assert.NotNull(ws.AdicionarImagemCliente("55"));
            // The 300 x 200 file is expected back as 175 x 175.
            Assert.Equal(new Size(175, 175), ws.ConsultarImagemCliente("55").Size);
            Assert.True(ws.RemoverImagemCliente("55"));
            Assert.Null(ws.ConsultarImagemCliente("55"));
            Assert.False(ws.RemoverImagemCliente("55"));
        }
    }
}
