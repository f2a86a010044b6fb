/*
 * Routes fiscal-device operations to one of many driver classes, chosen by an integer model id
 * fixed when the object is built. Each public method switches on that id, creates a new driver
 * object for the matching case, and passes it the stored activation code plus the call's own
 * arguments. The driver's string comes back unchanged. The only state shared across calls is the
 * id and the activation code, so one instance can serve any sequence of calls. An empty string is
 * returned when the id has no case in a method, when a case returns it directly, or when the
 * driver itself returns it.
 */
using System.Windows.Forms;
using Welralio.classes;
using Npgsql;
using Welralio;

namespace Welralio.classes {
    /// <summary>
    /// Callers build one instance per configured device. This class imposes no call order: no
    /// method reads anything an earlier call left behind, because every case starts from a new
    /// driver object.
    /// </summary>
    public class ComunicacaoSAT{
		/// <summary>
		/// Model id that picks the driver class; 0 picks the emulator. The switches below cover at
		/// most 0–11 and 13–22, so 12, negative values and anything above 22 never reach a driver.
		/// </summary>
		private int sat_modelo_id = 0;
		/// <summary>
		/// Passed as the first argument to every driver call. It is stored as given, with no check
		/// for empty or null, so the driver receives exactly what the constructor got.
		/// </summary>
		private string sat_codigo_ativacao = "";
		/// <summary>
		/// Only stores both values; no driver is created here. An unsupported id therefore goes
		/// unnoticed until a method returns an empty string.
		/// </summary>
		public ComunicacaoSAT(int modelo, string codigoAtivacao){
			this.sat_modelo_id = modelo;
			this.sat_codigo_ativacao = codigoAtivacao;
		}
		/// <summary>
		/// Runs the selected driver's TestarSAT check and returns its text. For the emulator (id 0)
		/// that text is two lines joined by a newline: one from the presence query and one from the
		/// operational-status query.
		/// </summary>
		public string ConsultarSAT(){
			// Each case builds a new driver object, so nothing is cached between calls and
			// repeated checks always start from a new instance.
			switch (this.sat_modelo_id)
			{
				case 0:
					// The emulator's TestarSAT has no exception handling, unlike its other
					// wrappers. A failed native call or a reply with too few fields therefore
					// propagates out of this method instead of becoming an empty string.
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					return emulador.TestarSAT(this.sat_codigo_ativacao);
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.TestarSAT(this.sat_codigo_ativacao);
				case 2:
					Welralio.classes.ComunicacaoSATBematech64 sat_bematech_64 = new ComunicacaoSATBematech64();
					return sat_bematech_64.TestarSAT(this.sat_codigo_ativacao);
				case 3:
					Welralio.classes.ComunicacaoSATElgin sat_elgin = new ComunicacaoSATElgin();
					return sat_elgin.TestarSAT(this.sat_codigo_ativacao);
				case 4:
					Welralio.classes.ComunicacaoSATSweda32 sat_sweda_32 = new ComunicacaoSATSweda32();
					return sat_sweda_32.TestarSAT(this.sat_codigo_ativacao);
				case 5:
					Welralio.classes.ComunicacaoSATSweda64 sat_sweda_64 = new ComunicacaoSATSweda64();
					return sat_sweda_64.TestarSAT(this.sat_codigo_ativacao);
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.TestarSAT(this.sat_codigo_ativacao);
				case 7:
					Welralio.classes.ComunicacaoSATDimep32 sat_dimep_32 = new ComunicacaoSATDimep32();
					return sat_dimep_32.TestarSAT(this.sat_codigo_ativacao);
				case 8:
					Welralio.classes.ComunicacaoSATDimep64 sat_dimep_64 = new ComunicacaoSATDimep64();
					return sat_dimep_64.TestarSAT(this.sat_codigo_ativacao);
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_sat_elgin_2.TestarSAT(this.sat_codigo_ativacao);
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_2000_bema_32  = new ComunicacaoSAT2000Bematech32();
					return sat_2000_bema_32.TestarSAT(this.sat_codigo_ativacao);
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_2000_bema_64 = new ComunicacaoSAT2000Bematech64();
					return sat_2000_bema_64.TestarSAT(this.sat_codigo_ativacao);
				// Case 13 follows 11 directly. No switch in this class has a case 12, so id 12
				// takes the empty-string path in every method.
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.TestarSAT(this.sat_codigo_ativacao);
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 niterenSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return niterenSAT4200.TestarSAT(this.sat_codigo_ativacao);
				case 15:
					Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.TestarSAT(this.sat_codigo_ativacao);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.TestarSAT(this.sat_codigo_ativacao);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_bematech32 = new ComunicacaoSATGoBematech32();
					return go_bematech32.TestarSAT(this.sat_codigo_ativacao);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_bematech64 = new ComunicacaoSATGoBematech64();
					return go_bematech64.TestarSAT(this.sat_codigo_ativacao);
				case 19:
					Welralio.classes.ComunicacaoControlID control_id= new ComunicacaoControlID();
					return control_id.TestarSAT(this.sat_codigo_ativacao);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.TestarSAT(this.sat_codigo_ativacao);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.TestarSAT(this.sat_codigo_ativacao);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.TestarSAT(this.sat_codigo_ativacao);
			}
			// Reached only when the id matches no case, for example 12 or 23. The caller cannot
			// tell this result apart from a driver that returned empty text or caught its own
			// failure.
			return "";
		}
		/// <summary>
		/// Sends the sale XML to the selected driver together with the stored activation code and
		/// returns the driver's raw reply. The XML is passed through untouched at this level, so
		/// any reshaping happens in the caller or inside the driver.
		/// </summary>
		public string EnviarDados(string xml_venda){
			// Every case passes the activation code first and the XML second, which matches the
			// (codigoDeAtivacao, xmlDadosVenda) parameter order of the driver methods.
			switch (this.sat_modelo_id){
				case 0:
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					// For id 0, a failure inside the native call is caught in the driver, which
					// shows an error dialog and returns an empty string. That empty string then
					// reaches the caller here unchanged.
					return emulador.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 2:
					Welralio.classes.ComunicacaoSATBematech64 sat_bematech_64 = new ComunicacaoSATBematech64();
					return sat_bematech_64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 3:
					Welralio.classes.ComunicacaoSATElgin sat_elgin = new ComunicacaoSATElgin();
					return sat_elgin.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 4:
					Welralio.classes.ComunicacaoSATSweda32 sat_sweda_32 = new ComunicacaoSATSweda32();
					return sat_sweda_32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 5:
					Welralio.classes.ComunicacaoSATSweda64 sat_sweda_64 = new ComunicacaoSATSweda64();
					return sat_sweda_64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 7:
					Welralio.classes.ComunicacaoSATDimep32 sat_dimep_32 = new ComunicacaoSATDimep32();
					return sat_dimep_32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 8:
					Welralio.classes.ComunicacaoSATDimep64 sat_dimep_64 = new ComunicacaoSATDimep64();
					return sat_dimep_64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_elgin_2.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_bema_32 = new ComunicacaoSAT2000Bematech32();
					return sat_bema_32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_bema_64 = new ComunicacaoSAT2000Bematech64();
					return sat_bema_64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 sat_nitereNSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return sat_nitereNSAT4200.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 15:
					Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_bema_32 = new ComunicacaoSATGoBematech32();
					return go_bema_32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_bema_64 = new ComunicacaoSATGoBematech64();
					return go_bema_64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 19:
					Welralio.classes.ComunicacaoControlID control_id = new ComunicacaoControlID();
					return control_id.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.EnviarDados(this.sat_codigo_ativacao, xml_venda);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.EnviarDados(this.sat_codigo_ativacao, xml_venda);
			}
			// Unmatched ids end here without a dialog and without contacting any device. The only
			// sign of an unsupported id is this empty result.
			return "";
		}
		/// <summary>
		/// Forwards the sale XML to the driver's TesteFimAFimHomologacao instead of its sending
		/// method. Argument order and per-call driver creation are the same as in EnviarDados; only
		/// the driver method differs.
		/// </summary>
		public string TestarHomologacao(string xml_venda){
			switch (this.sat_modelo_id)
			{
				case 0:
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					// On the emulator this reaches the native TesteFimAFim entry point with a new
					// random session number drawn inside the driver.
					return emulador.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 2:
					Welralio.classes.ComunicacaoSATBematech64 sat_bematech_64 = new ComunicacaoSATBematech64();
					return sat_bematech_64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 3:
					Welralio.classes.ComunicacaoSATElgin sat_elgin = new ComunicacaoSATElgin();
					return sat_elgin.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 4:
					Welralio.classes.ComunicacaoSATSweda32 sat_sweda_32 = new ComunicacaoSATSweda32();
					return sat_sweda_32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 5:
					Welralio.classes.ComunicacaoSATSweda64 sat_sweda_64 = new ComunicacaoSATSweda64();
					return sat_sweda_64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 7:
					Welralio.classes.ComunicacaoSATDimep32 sat_dimep_32 = new ComunicacaoSATDimep32();
					return sat_dimep_32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 8:
					Welralio.classes.ComunicacaoSATDimep64 sat_dimep_64 = new ComunicacaoSATDimep64();
					return sat_dimep_64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_elgin_2.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_bema32 = new ComunicacaoSAT2000Bematech32();
					return sat_bema32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_bema64 = new ComunicacaoSAT2000Bematech64();
					return sat_bema64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 sat_nitereNSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return sat_nitereNSAT4200.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 15:
					Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_bema32 = new ComunicacaoSATGoBematech32();
					return go_bema32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_bema64 = new ComunicacaoSATGoBematech64();
					return go_bema64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 19:
					Welralio.classes.ComunicacaoControlID control_id = new ComunicacaoControlID();
					return control_id.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.TesteFimAFimHomologacao(this.sat_codigo_ativacao, xml_venda);
			}
			// Same fallback as the other methods: ids without a case return an empty string.
			return "";
		}
		/// <summary>
		/// Cancels a coupon through the selected driver. The caller gives the access key and the
		/// cancellation XML, and each case puts the stored activation code in front of them. The
		/// key is handed over exactly as received. For id 0 the driver itself prepends CFe and
		/// strips the XML declaration, so for that model the key is expected without the prefix.
		/// </summary>
		public string CancelarCupom(string chave_acesso, string xml_canc){
			switch (this.sat_modelo_id){
				case 0:
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					// The driver's parameter order is (activation code, key, XML). This differs
					// from this method's own (key, XML) order only by the leading activation code.
					return emulador.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 2:
					Welralio.classes.ComunicacaoSATBematech64 sat_bematech_64 = new ComunicacaoSATBematech64();
					return sat_bematech_64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 3:
					Welralio.classes.ComunicacaoSATElgin sat_elgin = new ComunicacaoSATElgin();
					return sat_elgin.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 4:
					Welralio.classes.ComunicacaoSATSweda32 sat_sweda_32 = new ComunicacaoSATSweda32();
					return sat_sweda_32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 5:
					Welralio.classes.ComunicacaoSATSweda64 sat_sweda_64 = new ComunicacaoSATSweda64();
					return sat_sweda_64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 7:
					Welralio.classes.ComunicacaoSATDimep32 sat_dimep_32 = new ComunicacaoSATDimep32();
					return sat_dimep_32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 8:
					Welralio.classes.ComunicacaoSATDimep64 sat_dimep_64 = new ComunicacaoSATDimep64();
					return sat_dimep_64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_elgin_2.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_bema_32 = new ComunicacaoSAT2000Bematech32();
					return sat_bema_32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_bema64 = new ComunicacaoSAT2000Bematech64();
					return sat_bema64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 sat_nitereNSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return sat_nitereNSAT4200.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 15:

				    Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_b32 = new ComunicacaoSATGoBematech32();
					return go_b32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_b64 = new ComunicacaoSATGoBematech64();
					return go_b64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 19:
					Welralio.classes.ComunicacaoControlID control_id = new ComunicacaoControlID();
					return control_id.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.CancelarCupom(this.sat_codigo_ativacao, chave_acesso, xml_canc);
			}
			// Unmatched ids return an empty string; no cancellation is attempted.
			return "";
		}
		/// <summary>
		/// Asks the selected driver about a given session number and returns its raw text.
		/// nroSessao is passed through unchanged as the session to look up. The driver draws its
		/// own new session number for the query call itself, as the emulator does with
		/// GetRandomNumber.
		/// </summary>
		public string ConsultaUltimaSessao(int nroSessao){
			switch (this.sat_modelo_id){
				case 0:
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					// String.ToString returns the same string, so these cases pass the same value
					// as the later cases that omit the call. If the constructor received null,
					// though, these .ToString() calls throw NullReferenceException here, while the
					// later cases pass null on to the driver.
					return emulador.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				// Ids 2, 4 and 5 return an empty string directly, without creating a driver. This
				// query gives no result for those models, and the result looks the same as an
				// unknown id.
				case 2:
					return "";
				case 3:
					// Id 3 creates its driver inline instead of in a local variable; the call is
					// otherwise the same as in the other cases.
					return new ComunicacaoSATElgin().ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 4:
					return "";
				case 5:
					return "";
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 7:
					Welralio.classes.ComunicacaoSATDimep32 sat_dimep_32 = new ComunicacaoSATDimep32();
					return sat_dimep_32.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 8:
					Welralio.classes.ComunicacaoSATDimep64 sat_dimep_64 = new ComunicacaoSATDimep64();
					return sat_dimep_64.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_elgin_2.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_2000_bema_32 = new ComunicacaoSAT2000Bematech32();
					return sat_2000_bema_32.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_2000_bema64 = new ComunicacaoSAT2000Bematech64();
					return sat_2000_bema64.ConsultaSessao(this.sat_codigo_ativacao.ToString(), nroSessao);
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 sat_nitereNSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return sat_nitereNSAT4200.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 15:
					Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_bema32 = new ComunicacaoSATGoBematech32();
					return go_bema32.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_bema64 = new ComunicacaoSATGoBematech64();
					return go_bema64.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 19:
					Welralio.classes.ComunicacaoControlID clontrol_id = new ComunicacaoControlID();
					return clontrol_id.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.ConsultaSessao(this.sat_codigo_ativacao, nroSessao);
			}
			// Fallback for ids with no case, again indistinguishable from an empty driver reply.
			return "";
		}
		/// <summary>
		/// Fetches the device log through the driver's ExtrairLogsSat and returns it as text. Ids
		/// 2, 4 and 5 return an empty string immediately. This switch also has no cases for 7 and
		/// 8, so those ids fall through to the empty string at the end, along with 12 and
		/// out-of-range values.
		/// </summary>
		public string ExtrairLogs (){
			switch (this.sat_modelo_id){
				case 0:
					Welralio.classes.ComunicacaoSATEmulador emulador = new ComunicacaoSATEmulador();
					// The emulator driver wraps its native call in try/catch, so a failed log
					// extraction comes back as an empty string after an error dialog.
					return emulador.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 1:
					Welralio.classes.ComunicacaoSATBematech32 sat_bematech_32 = new ComunicacaoSATBematech32();
					return sat_bematech_32.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 2:
					return "";
				case 3:
					return new ComunicacaoSATElgin().ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 4:
					return "";
				case 5:
					return "";
				case 6:
					Welralio.classes.ComunicacaoSATTanca sat_tanca = new ComunicacaoSATTanca();
					return sat_tanca.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 9:
					Welralio.classes.ComunicacaoSATElgin2 sat_elgin_2 = new ComunicacaoSATElgin2();
					return sat_elgin_2.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 10:
					Welralio.classes.ComunicacaoSAT2000Bematech32 sat_bema_32 = new ComunicacaoSAT2000Bematech32();
					return sat_bema_32.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 11:
					Welralio.classes.ComunicacaoSAT2000Bematech64 sat_bema64 = new ComunicacaoSAT2000Bematech64();
					return sat_bema64.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 13:
					Welralio.classes.ComunicacaoSATElginSmart sat_elgin_smart = new ComunicacaoSATElginSmart();
					return sat_elgin_smart.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 14:
					Welralio.classes.ComunicacaoSATNitereNSAT4200 sat_nitereNSAT4200 = new ComunicacaoSATNitereNSAT4200();
					return sat_nitereNSAT4200.ExtrairLogsSat(this.sat_codigo_ativacao.ToString());
				case 15:
					Welralio.classes.ComunicacaoSATEpson32 epson32 = new ComunicacaoSATEpson32();
					return epson32.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 16:
					Welralio.classes.ComunicacaoSATEpson64 epson64 = new ComunicacaoSATEpson64();
					return epson64.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 17:
					Welralio.classes.ComunicacaoSATGoBematech32 go_bema32 = new ComunicacaoSATGoBematech32();
					return go_bema32.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 18:
					Welralio.classes.ComunicacaoSATGoBematech64 go_bema64 = new ComunicacaoSATGoBematech64();
					return go_bema64.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 19:
					Welralio.classes.ComunicacaoControlID control_id = new ComunicacaoControlID();
					return control_id.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 20:
					Welralio.classes.ComunicacaoControlIDStdCall control_id_std_call = new ComunicacaoControlIDStdCall();
					return control_id_std_call.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 21:
					Welralio.classes.ComunicacaoJetway32 jetway32 = new ComunicacaoJetway32();
					return jetway32.ExtrairLogsSat(this.sat_codigo_ativacao);
				case 22:
					Welralio.classes.ComunicacaoJetway64 jetway64 = new ComunicacaoJetway64();
					return jetway64.ExtrairLogsSat(this.sat_codigo_ativacao);
			}
			// An empty result here can mean no log retrieval for this model, an unknown id, or a
			// failure the driver caught.
			return "";
		}
	}

}
