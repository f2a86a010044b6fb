/*
 * Talks to an HTTP image service for product and client pictures. Each call posts the form fields
 * empresa_id, tipo, a product code or client id, and image_ to a Produtos or Clientes path under a
 * base address read from configuration. Query methods send tipo 0 and turn the Base64 text the
 * service returns into an Image through Base64ToImage. Add methods send tipo 1 with a picked or
 * supplied picture, shrunk and encoded as Base64 JPEG, and remove methods send tipo 2 and report
 * only whether the status was OK. Every call builds and disposes its own HttpClient and blocks on
 * Result, so each method runs synchronously on the caller's thread, and some of them show dialogs
 * or message boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;


namespace Welralio.classes
{
    public class wsConsumirImagens
    {
        /// <summary>
        /// Company identifier read from the application settings once, when the object is built,
        /// and sent as empresa_id in every request; a settings change made afterwards reaches only
        /// new instances.
        /// </summary>
        public string Empresa = Properties.Settings.Default.SettingEmpresa.ToString();
        /// <summary>
        /// Base address of the image service, from the ServidorImagens app setting; the built-in
        /// fallback applies only when the key is missing, because ?? does not replace an empty
        /// value, and each method appends its own "/imagens/..." path.
        /// </summary>
        string servidor = System.Configuration.ConfigurationManager.AppSettings["ServidorImagens"] ?? "http://images.example:5001";

        /// <summary>
        /// Fetches the stored picture of product codigo. It returns null without sending any
        /// request unless Ge_00_00.ConexaoUtilizar is 1, and also on a non-OK status or a body
        /// starting with "**"; any other body is decoded as Base64 image data.
        /// </summary>
        public Image ConsultarImagemProduto(string codigo)
        {
            if (Ge_00_00.ConexaoUtilizar == 1)
            {
                using (HttpClient client = new HttpClient())
                {

                    // The ApiKey header is added on every client because each call builds a new
                    // HttpClient and shares no default headers.
                    client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                    string stringConsulta = string.Join(";", new[] { Empresa, "0", codigo, null });
                    string stringConsultaParametros = System.Web.HttpUtility.UrlEncode(stringConsulta, System.Text.Encoding.UTF8);
                    var stringConsultaParametrosEncode = Encoding.UTF8.GetBytes(stringConsultaParametros);
                    var base64 = Convert.ToBase64String(stringConsultaParametrosEncode);

                    var pairs = base64;

                    var url = servidor + "/imagens/Produtos";

                    var content3 = new StringContent(pairs, Encoding.UTF8, "plain/text");

                    

                    //Via URL
                    var formContent2 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("empresa_id", Empresa),
                        new KeyValuePair<string, string>("tipo", "0"),
                        new KeyValuePair<string, string>("cod_produto", codigo),
                        new KeyValuePair<string, string>("image_", null)
                    });


                    // Only formContent2 is posted, with tipo 0 and no image in image_. Reading
                    // Result blocks until the post completes, and a transport failure comes out of
                    // it as an AggregateException rather than as a null return.
                    var response = client.PostAsync(new Uri(url), formContent2);

                    if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        string msg = response.Result.Content.ReadAsStringAsync().Result;
                        // The body may arrive wrapped in double quotes; they become spaces and
                        // Trim removes them at the ends, so a body of "QUJD" in quotes becomes
                        // QUJD.
                        msg = msg.Replace('"', ' ').Trim();

                        //Ocorreu algum erro no WS
                        if (msg.StartsWith("**")) return null;


                        // A body that is empty after trimming reaches Base64ToImage as "" and
                        // yields null; text that is not valid Base64 or not an image makes it
                        // throw instead.
                        var imagem = Base64ToImage(msg);
                        return imagem;
                    }
                    else
                    {
                        return null;
                    }                }                
            }
            else
            {   return null;      }
        }

        /// <summary>
        /// Same flow as ConsultarImagemProduto, keyed by id_cliente and posted to the Clientes
        /// path; the same ConexaoUtilizar gate, quote stripping and "**" check apply.
        /// </summary>
        public Image ConsultarImagemCliente(string id_cliente)
        {
            if (Ge_00_00.ConexaoUtilizar == 1)
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                    //Via URL
                    var pairs = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("empresa_id", Empresa),
                                new KeyValuePair<string, string>("tipo", "0"),
                                new KeyValuePair<string, string>("id_cliente",id_cliente),
                                new KeyValuePair<string, string>("image_", null),
                            };

                    var content = new FormUrlEncodedContent(pairs);

                    var response = client.PostAsync(new Uri(servidor + "/imagens/Clientes"), content);
                    if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        string msg = response.Result.Content.ReadAsStringAsync().Result;
                        msg = msg.Replace('"', ' ').Trim();

                        //Ocorreu algum erro no WS
                        if (msg.StartsWith("**")) return null;

                        var imagem = Base64ToImage(msg);
                        return imagem;
                    }                    
                    else
                    {   return null;    }

                }
            }
            else
            {   return null;      }
        }

        /// <summary>
        /// Uploads a product picture and returns the image that was sent, or null. With picEnviada
        /// null the user picks a file; otherwise its Image is copied into a new Bitmap. Unlike the
        /// query methods, this one does not check ConexaoUtilizar.
        /// </summary>
        public Image AdicionarImagemProduto(string codigo, PictureBox picEnviada)
        {
            Bitmap bmp;
            if (picEnviada == null)
            {
                OpenFileDialog choofdlog = new OpenFileDialog();
                // The dialog result is not examined; a cancelled dialog leaves FileName empty, and
                // the next check turns that into a null return.
                choofdlog.ShowDialog();

                if (string.IsNullOrEmpty(choofdlog.FileName))
                {
                    return null;
                }
                bmp = new Bitmap(choofdlog.FileName);
            }
            else
            {
                bmp = new Bitmap(picEnviada.Image);
            }
            // This PictureBox only holds the image to upload and return; it is never placed on a
            // form.
            PictureBox newPictureBox = new PictureBox();

            // Resolução máxima no lib. Separa é deixa em 600 x 600
            if (bmp.Width > 600 || bmp.Height > 600)
            {
                // The Bitmap(Image, width, height) constructor scales to exactly 600 by 600
                // whenever either side exceeds 600, so a 1200 by 800 picture becomes 600 by 600;
                // smaller pictures keep their own size.
                Bitmap newImage = new Bitmap(bmp, 600, 600);
                newPictureBox.Image = newImage;
            }
            else
                newPictureBox.Image = bmp;

            MemoryStream ms = new MemoryStream();
            // Whatever the source format was, the bytes sent are JPEG, passed on as Base64 text in
            // image_.
            newPictureBox.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            byte[] byteArray = ms.ToArray();
            string base64 = Convert.ToBase64String(byteArray);
            base64 = base64.Replace('"', ' ').Trim();

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                //Via URL
                var formContent = new StringContent(string.Join("&", new[]
                    {
                        new KeyValuePair<string, string>("empresa_id", Empresa),
                        new KeyValuePair<string, string>("tipo", "1"),
                        new KeyValuePair<string, string>("cod_produto", codigo),
                        new KeyValuePair<string, string>("image_", base64)
                    }.Select(p => p.Key + "=" + System.Web.HttpUtility.UrlEncode(p.Value))), Encoding.UTF8, "application/x-www-form-urlencoded");
                // The body is built by hand: keys stay as written, each value goes through
                // HttpUtility.UrlEncode, and the pairs are joined with "&". A Base64 "+" is
                // therefore sent as "%2b" and read back as "+" by a form decoder.
                var uri = servidor + "/imagens/Produtos";
                var response = client.PostAsync(new Uri(uri), formContent);

                // Success needs both an OK status and a body that does not start with "**". The
                // service's "**" text is shown to the user before returning null, while a non-OK
                // status returns null with no message.
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string msg = response.Result.Content.ReadAsStringAsync().Result;

                    //Ocorreu algum erro no WS
                    if (msg.StartsWith("**"))
                    {
                        MessageBox.Show(msg, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }                    
                    // Returns the resized image, so the caller can display exactly what was
                    // uploaded.
                    return newPictureBox.Image;
                }                
                else
                {   return null;    }
            }
        }
        
        /// <summary>
        /// Same upload as AdicionarImagemProduto with two differences: the size cap is 175 by 175,
        /// and the body is built by FormUrlEncodedContent instead of by hand.
        /// </summary>
        public Image AdicionarImagemProduto2(string codigo, PictureBox picEnviada)
        {
            Bitmap bmp;
            if (picEnviada == null)
            {
                OpenFileDialog choofdlog = new OpenFileDialog();
                choofdlog.ShowDialog();

                if (string.IsNullOrEmpty(choofdlog.FileName))
                {
                    return null;
                }
                bmp = new Bitmap(choofdlog.FileName);
            }
            else
            {
                bmp = new Bitmap(picEnviada.Image);
            }
            PictureBox newPictureBox = new PictureBox();

            // Resolução máxima no lib. Separa é deixa em 175 x 175
            if (bmp.Width > 175 || bmp.Height > 175)
            {
                Bitmap newImage = new Bitmap(bmp, 175, 175);
                newPictureBox.Image = newImage;
            }
            else
                newPictureBox.Image = bmp;

            MemoryStream ms = new MemoryStream();
            newPictureBox.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            byte[] byteArray = ms.ToArray();
            string base64 = Convert.ToBase64String(byteArray);
            base64 = base64.Replace('"', ' ').Trim();

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                var pairs = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("empresa_id", Empresa),
                                new KeyValuePair<string, string>("tipo", "1"),
                                new KeyValuePair<string, string>("cod_produto", codigo),
                                new KeyValuePair<string, string>("image_", base64),
                            };
                // FormUrlEncodedContent percent-encodes every pair, the Base64 image included, and
                // sends them as application/x-www-form-urlencoded.
                var content = new FormUrlEncodedContent(pairs);

                var response = client.PostAsync(new Uri(servidor + "/imagens/Produtos"), content);
               
                
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string msg = response.Result.Content.ReadAsStringAsync().Result;

                    //Ocorreu algum erro no WS
                    if (msg.StartsWith("**"))
                    {
                        MessageBox.Show(msg, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }

                    return newPictureBox.Image;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Uploads a client picture chosen in a file dialog to the Clientes path with tipo 1,
        /// capped at 175 by 175 like AdicionarImagemProduto2. There is no variant taking an
        /// existing picture, and IsNullOrWhiteSpace makes a cancelled dialog return null.
        /// </summary>
        public Image AdicionarImagemCliente(string id_cliente)
        {
            Bitmap bmp;
            OpenFileDialog choofdlog = new OpenFileDialog();
            choofdlog.ShowDialog();

            if (string.IsNullOrWhiteSpace(choofdlog.FileName))
            {
                return null;
            }
            bmp = new Bitmap(choofdlog.FileName);

            PictureBox newPictureBox = new PictureBox();

            if (bmp.Width > 175 || bmp.Height > 175)
            {
                Bitmap newImage = new Bitmap(bmp, 175, 175);
                newPictureBox.Image = newImage;
            }
            else
                newPictureBox.Image = bmp;

            MemoryStream ms = new MemoryStream();
            newPictureBox.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            byte[] byteArray = ms.ToArray();
            string base64 = Convert.ToBase64String(byteArray);
            base64 = base64.Replace('"', ' ').Trim();

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                var pairs = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("empresa_id", Empresa),
                                new KeyValuePair<string, string>("tipo", "1"),
                                new KeyValuePair<string, string>("id_cliente", id_cliente),
                                new KeyValuePair<string, string>("image_", base64),
                            };
                var content = new FormUrlEncodedContent(pairs);

                var response = client.PostAsync(new Uri(servidor + "/imagens/Clientes"), content);
                
                
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string msg = response.Result.Content.ReadAsStringAsync().Result;

                    //Ocorreu algum erro no WS
                    if (msg.StartsWith("**"))
                    {
                        // A "**" answer is shown as a warning and the caller gets null, so nothing
                        // should be displayed as saved.
                        MessageBox.Show(msg, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }

                    return newPictureBox.Image;
                }
                else
                    return null;
            }
        }
        
        /// <summary>
        /// Asks the service to delete the product picture with tipo 2. Only the status code decides
        /// the result: OK gives true, and the body, even one starting with "**", is never read. No
        /// ConexaoUtilizar check is made.
        /// </summary>
        public bool RemoverImagemProduto(string codigo)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("empresa_id", Empresa),
                        new KeyValuePair<string, string>("tipo", "2"),
                        new KeyValuePair<string, string>("cod_produto", codigo),
                        new KeyValuePair<string, string>("image_", null),
                    });
                var url = servidor + "/imagens/Produtos";
                var response = client.PostAsync(new Uri(url), formContent);

                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same removal keyed by id_cliente, with the same status-only result and no
        /// ConexaoUtilizar check.
        /// </summary>
        public bool RemoverImagemCliente(string id_cliente)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "YOUR_API_KEY");

                var pairs = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("empresa_id", Empresa),
                                new KeyValuePair<string, string>("tipo", "2"),
                                new KeyValuePair<string, string>("id_cliente", id_cliente),
                                new KeyValuePair<string, string>("image_", null),
                            };
                var content = new FormUrlEncodedContent(pairs);

                var response = client.PostAsync(new Uri(servidor + "/imagens/clientes"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Turns Base64 text into an Image, and the empty string returns null. Any other text must
        /// be valid Base64, or Convert.FromBase64String throws FormatException, and bytes that are
        /// not a readable image make Image.FromStream throw ArgumentException.
        /// </summary>
        public Image Base64ToImage(string base64String)
        {
            if (base64String == "")
            {
                return null;
            }
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            // The stream is left undisposed; GDI+ needs the stream behind an Image loaded by
            // FromStream to stay open while that image is in use.
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            // The true argument makes FromStream apply color management information embedded in
            // the image data.
            System.Drawing.Image image = System.Drawing.Image.FromStream(ms, true);
            return image;
        }
    }
}
