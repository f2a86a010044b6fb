using System.Drawing;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Imagens de produtos e clientes por wsConsumirImagens, contra o substituto stubs/imagens_servidor.py
    public class ImagensTests
    {
        [Fact]
        public void Imagem_do_produto_guardada_buscada_e_removida()
        {
            Ambiente.Preparar();
            Ge_00_00.ConexaoUtilizar = 1;
            var ws = new wsConsumirImagens();
            var pic = new PictureBox { Image = new Bitmap(40, 30) };
            Assert.NotNull(ws.AdicionarImagemProduto("777", pic));
            Assert.Equal(new Size(40, 30), ws.ConsultarImagemProduto("777").Size);
            Assert.True(ws.RemoverImagemProduto("777"));
            Assert.Null(ws.ConsultarImagemProduto("777"));
            Assert.False(ws.RemoverImagemProduto("777"));
        }

        [Fact]
        public void Cliente_sem_imagem_nao_traz_nada()
        {
            Ambiente.Preparar();
            Ge_00_00.ConexaoUtilizar = 1;
            var ws = new wsConsumirImagens();
            Assert.Null(ws.ConsultarImagemCliente("99"));
            Assert.False(ws.RemoverImagemCliente("99"));
        }
    }
}
