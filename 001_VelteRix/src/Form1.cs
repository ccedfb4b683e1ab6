/*
 * Binds one Configuration object to a WinForms settings dialog, so every control change writes
 * Config and refreshes a preview. The constructor copies Config into the controls, and that
 * copying fires the same change handlers the user will later trigger. Each visual setting (date,
 * frame, watermark, colours) then calls Aktualizuj and asks ImageEx.GetImage to redraw the sample
 * image. The form also manages a list of executable copies named "BRIVAVIK-" plus
 * Config.ToString() in the folder from Program.KatalogWyslijDo(), adding and deleting files and
 * rebuilding the list from disk. On close, the public flags Kopia and Zapis record which action
 * ended the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;

namespace VelteRix
{
	public class Form1 : Form
	{
		#region Pola
		/// <summary>
		/// Container for designer components such as the tooltip and the language menu; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ButtonEx      _Anuluj;
		private ButtonEx      _Zapisz;
		private Label         label1;
		private ComboBox      _MetodaSkalowania;
		private NumericUpDown _Rozmiar1;
		private NumericUpDown _Rozmiar2;
		private Label         _LabelRozmiaru2;
		private Label         _LabelRozmiaru1;
		private Label         label4;
		private ComboBox      _JakoscObrazu;
		private NumericUpDown _WspolczynnikKompresji;
		private CheckBox      _KopiowanieMetadanych;
		private CheckBox      _UwzglednieniePodkatalogow;
		private CheckBox      _OsobnyKatalogDocelowy;
		private CheckBox      _KatalogAplikacji;
		private CheckBox      _PominiecieMniejszychObrazow;
		private Label         label2;
		private TextBox       _Nazwa;
		private ButtonEx      _Kopiuj;
		private ButtonEx      _Informacje;
		private CheckBox      _ZachowanieStruktur;
		private CheckBox      _ZnakWodny;
		private RadioButton   _Polozenie9;
		private RadioButton   _Polozenie2;
		private RadioButton   _Polozenie3;
		private RadioButton   _Polozenie4;
		private RadioButton   _Polozenie5;
		private RadioButton   _Polozenie7;
		private RadioButton   _Polozenie8;
		private RadioButton   _Polozenie6;
		private RadioButton   _Polozenie1;
		private CheckBox      _DataWykonania;
		private CheckBox      _Ramka;
		private NumericUpDown _SzerokoscRamki;
		private NumericUpDown _WielkoscDaty;
		private Label         label3;
		private RadioButton   _PolozenieDaty1;
		private RadioButton   _PolozenieDaty9;
		private RadioButton   _PolozenieDaty8;
		private RadioButton   _PolozenieDaty3;
		private RadioButton   _PolozenieDaty4;
		private RadioButton   _PolozenieDaty5;
		private RadioButton   _PolozenieDaty6;
		private RadioButton   _PolozenieDaty7;
		private RadioButton   _PolozenieDaty2;
		private Label         label6;
		private NumericUpDown _PrzezroczystoscDaty;
		private Label         label5;
		private GroupBox      groupBox1;
		private GroupBox      groupBox2;
		private GroupBox      groupBox3;
		private GroupBox      groupBox4;
		private GroupBox      _PanelDaty;
		private GroupBox      _PanelRamki;
		private Label         label7;
		private GroupBox      _PanelZnaku;
		private Label         label8;
		private NumericUpDown _PrzezroczystoscRamki;
		private Label         label9;
		private PictureBox    _Obraz;
		private CheckBox      _KolorDatyB;
		private CheckBox      _KolorRamkiB;
		private ColorDialog   _ColorDialog;
		private GroupBox      groupBox5;
		private ListBox       _ListaWyslijDo;
		private Button        _UsunZListy;
		private Button        _DodajDoListy;
		private Label         _BiezacaKonfiguracja;
		private ToolTip       _ToolTip;
		private ButtonEx      _Jezyk;
		private ContextMenuStrip  _MenuJezyka;
		private ToolStripMenuItem _JezykAngielski;
		private ToolStripMenuItem _JezykPolski;
		private Button        _UsunZnak;
		private Button        _ZapiszZnak;
		private Button        _WczytajZnak;
		private OpenFileDialog _OpenFileDialog;
		private SaveFileDialog _SaveFileDialog;
		/// <summary>
		/// Timestamp captured once in the constructor, so every preview draws the same date instead
		/// of the time of each redraw.
		/// </summary>
		private DateTime    _Data;
		/// <summary>
		/// Unmodified sample bitmap taken from the picture box at start-up; every preview is
		/// rendered from it because _Obraz.Image is replaced by each rendered result.
		/// </summary>
		private Bitmap      _Image;
		/// <summary>
		/// Backing field for _KolorDaty; write through the property so the value is snapped and the
		/// button swatch is repainted.
		/// </summary>
		private Color       __KolorDaty;
		private Color       __KolorRamki;
		/// <summary>
		/// The settings being edited; every change handler writes here, so it must be set before
		/// any control value changes.
		/// </summary>
		public  Configuration Config;
		/// <summary>
		/// Set to true when the dialog ends through Kopiuj or Ctrl+Enter, on top of Zapis.
		/// </summary>
		public  bool        Kopia;
		/// <summary>
		/// Set to true only by _Zapisz_Click; Escape and Anuluj close the form with it left false.
		/// </summary>
		public  bool        Zapis;
		/// <summary>
		/// Path of the file that _DodajDoListy_Click copies into the list folder under the new
		/// configuration name.
		/// </summary>
		public  string      SrcName;
		#endregion
		#region Destruktors
		/// <summary>
		/// Destruktor obiektu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the component container; the finalizer path leaves it
			// to the base class.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Konstruktors
		/// <summary>
		/// Builds and lays out every control and wires the change handlers. Designer texts are
		/// Polish placeholders that StringsUpdate later overwrites. _KatalogAplikacji and
		/// _ZachowanieStruktur start disabled until the separate-folder box is checked. _Polozenie5
		/// and _PolozenieDaty9 start checked, and the two radio sets sit in different group boxes,
		/// so they form independent groups.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.label1 = new System.Windows.Forms.Label();
			this._MetodaSkalowania = new System.Windows.Forms.ComboBox();
			this._Rozmiar1 = new System.Windows.Forms.NumericUpDown();
			this._Rozmiar2 = new System.Windows.Forms.NumericUpDown();
			this._LabelRozmiaru2 = new System.Windows.Forms.Label();
			this._LabelRozmiaru1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._JakoscObrazu = new System.Windows.Forms.ComboBox();
			this._WspolczynnikKompresji = new System.Windows.Forms.NumericUpDown();
			this._KopiowanieMetadanych = new System.Windows.Forms.CheckBox();
			this._UwzglednieniePodkatalogow = new System.Windows.Forms.CheckBox();
			this._OsobnyKatalogDocelowy = new System.Windows.Forms.CheckBox();
			this._KatalogAplikacji = new System.Windows.Forms.CheckBox();
			this._PominiecieMniejszychObrazow = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this._Nazwa = new System.Windows.Forms.TextBox();
			this._ZachowanieStruktur = new System.Windows.Forms.CheckBox();
			this._ZnakWodny = new System.Windows.Forms.CheckBox();
			this._Polozenie9 = new System.Windows.Forms.RadioButton();
			this._Polozenie2 = new System.Windows.Forms.RadioButton();
			this._Polozenie3 = new System.Windows.Forms.RadioButton();
			this._Polozenie4 = new System.Windows.Forms.RadioButton();
			this._Polozenie5 = new System.Windows.Forms.RadioButton();
			this._Polozenie7 = new System.Windows.Forms.RadioButton();
			this._Polozenie8 = new System.Windows.Forms.RadioButton();
			this._Polozenie6 = new System.Windows.Forms.RadioButton();
			this._Polozenie1 = new System.Windows.Forms.RadioButton();
			this._DataWykonania = new System.Windows.Forms.CheckBox();
			this._Ramka = new System.Windows.Forms.CheckBox();
			this._SzerokoscRamki = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this._PrzezroczystoscDaty = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this._WielkoscDaty = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this._PolozenieDaty1 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty9 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty8 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty3 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty4 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty5 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty6 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty7 = new System.Windows.Forms.RadioButton();
			this._PolozenieDaty2 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this._Obraz = new System.Windows.Forms.PictureBox();
			this._PanelZnaku = new System.Windows.Forms.GroupBox();
			this._PanelRamki = new System.Windows.Forms.GroupBox();
			this._KolorRamkiB = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this._PrzezroczystoscRamki = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this._PanelDaty = new System.Windows.Forms.GroupBox();
			this._KolorDatyB = new System.Windows.Forms.CheckBox();
			this._UsunZnak = new System.Windows.Forms.Button();
			this._ZapiszZnak = new System.Windows.Forms.Button();
			this._WczytajZnak = new System.Windows.Forms.Button();
			this._ColorDialog = new System.Windows.Forms.ColorDialog();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this._BiezacaKonfiguracja = new System.Windows.Forms.Label();
			this._UsunZListy = new System.Windows.Forms.Button();
			this._DodajDoListy = new System.Windows.Forms.Button();
			this._ListaWyslijDo = new System.Windows.Forms.ListBox();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._Jezyk = new VelteRix.ButtonEx();
			this._MenuJezyka = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._JezykAngielski = new System.Windows.Forms.ToolStripMenuItem();
			this._JezykPolski = new System.Windows.Forms.ToolStripMenuItem();
			this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this._Informacje = new VelteRix.ButtonEx();
			this._Kopiuj = new VelteRix.ButtonEx();
			this._Zapisz = new VelteRix.ButtonEx();
			this._Anuluj = new VelteRix.ButtonEx();
			((System.ComponentModel.ISupportInitialize)(this._Rozmiar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._Rozmiar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._WspolczynnikKompresji)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SzerokoscRamki)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._PrzezroczystoscDaty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._WielkoscDaty)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._Obraz)).BeginInit();
			this._PanelZnaku.SuspendLayout();
			this._PanelRamki.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PrzezroczystoscRamki)).BeginInit();
			this._PanelDaty.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this._MenuJezyka.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(6, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(102, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Metoda skalowania:";
			// 
			// _MetodaSkalowania
			// 
			this._MetodaSkalowania.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._MetodaSkalowania.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._MetodaSkalowania.ForeColor = System.Drawing.Color.Black;
			this._MetodaSkalowania.FormattingEnabled = true;
			this._MetodaSkalowania.Items.AddRange(new object[] {
									"Dłuższa krawędź",
									"Krótsza krawędź",
									"Szerokość",
									"Wysokość",
			                        "Rozmiar ramki",
			                        "Rozmiar ekranu"});
			this._MetodaSkalowania.Location = new System.Drawing.Point(108, 15);
			this._MetodaSkalowania.Name = "_MetodaSkalowania";
			this._MetodaSkalowania.Size = new System.Drawing.Size(136, 21);
			this._MetodaSkalowania.TabIndex = 0;
			this._MetodaSkalowania.SelectedIndexChanged += new System.EventHandler(this._MetodaSkalowania_SelectedIndexChanged);
			// 
			// _Rozmiar1
			// 
			this._Rozmiar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._Rozmiar1.ForeColor = System.Drawing.Color.Black;
			this._Rozmiar1.Increment = new decimal(new int[] {
									100,
									0,
									0,
									0});
			this._Rozmiar1.Location = new System.Drawing.Point(108, 38);
			this._Rozmiar1.Maximum = new decimal(new int[] {
									5000,
									0,
									0,
									0});
			this._Rozmiar1.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this._Rozmiar1.Name = "_Rozmiar1";
			this._Rozmiar1.Size = new System.Drawing.Size(60, 20);
			this._Rozmiar1.TabIndex = 1;
			this._Rozmiar1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._Rozmiar1.Value = new decimal(new int[] {
									800,
									0,
									0,
									0});
			this._Rozmiar1.ValueChanged += new System.EventHandler(this._Rozmiar1_ValueChanged);
			this._Rozmiar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Rozmiar1_KeyUp);
			this._Rozmiar1.Enter += new System.EventHandler(this._Rozmiar1_Enter);
			// 
			// _Rozmiar2
			// 
			this._Rozmiar2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._Rozmiar2.ForeColor = System.Drawing.Color.Black;
			this._Rozmiar2.Increment = new decimal(new int[] {
									100,
									0,
									0,
									0});
			this._Rozmiar2.Location = new System.Drawing.Point(184, 38);
			this._Rozmiar2.Maximum = new decimal(new int[] {
									5000,
									0,
									0,
									0});
			this._Rozmiar2.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this._Rozmiar2.Name = "_Rozmiar2";
			this._Rozmiar2.Size = new System.Drawing.Size(60, 20);
			this._Rozmiar2.TabIndex = 2;
			this._Rozmiar2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._Rozmiar2.Value = new decimal(new int[] {
									600,
									0,
									0,
									0});
			this._Rozmiar2.ValueChanged += new System.EventHandler(this._Rozmiar2_ValueChanged);
			this._Rozmiar2.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Rozmiar2_KeyUp);
			this._Rozmiar2.Enter += new System.EventHandler(this._Rozmiar2_Enter);
			// 
			// _LabelRozmiaru2
			// 
			this._LabelRozmiaru2.AutoSize = true;
			this._LabelRozmiaru2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._LabelRozmiaru2.ForeColor = System.Drawing.Color.Black;
			this._LabelRozmiaru2.Location = new System.Drawing.Point(171, 40);
			this._LabelRozmiaru2.Name = "_LabelRozmiaru2";
			this._LabelRozmiaru2.Size = new System.Drawing.Size(12, 13);
			this._LabelRozmiaru2.TabIndex = 6;
			this._LabelRozmiaru2.Text = "x";
			// 
			// _LabelRozmiaru1
			// 
			this._LabelRozmiaru1.AutoSize = true;
			this._LabelRozmiaru1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._LabelRozmiaru1.ForeColor = System.Drawing.Color.Black;
			this._LabelRozmiaru1.Location = new System.Drawing.Point(6, 40);
			this._LabelRozmiaru1.Name = "_LabelRozmiaru1";
			this._LabelRozmiaru1.Size = new System.Drawing.Size(96, 13);
			this._LabelRozmiaru1.TabIndex = 7;
			this._LabelRozmiaru1.Text = "Rozmiar docelowy:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.Location = new System.Drawing.Point(6, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(79, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Jakość obrazu:";
			// 
			// _JakoscObrazu
			// 
			this._JakoscObrazu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._JakoscObrazu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._JakoscObrazu.ForeColor = System.Drawing.Color.Black;
			this._JakoscObrazu.FormattingEnabled = true;
			this._JakoscObrazu.Items.AddRange(new object[] {
									"Najlepsza",
									"Wysoka",
									"Średnia",
									"Niska",
									"Inna",
									"Limit (KB)"});
			this._JakoscObrazu.Location = new System.Drawing.Point(108, 59);
			this._JakoscObrazu.Name = "_JakoscObrazu";
			this._JakoscObrazu.Size = new System.Drawing.Size(72, 21);
			this._JakoscObrazu.TabIndex = 3;
			this._JakoscObrazu.SelectedIndexChanged += new System.EventHandler(this._JakoscObrazu_SelectedIndexChanged);
			// 
			// _WspolczynnikKompresji
			// 
			this._WspolczynnikKompresji.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._WspolczynnikKompresji.ForeColor = System.Drawing.Color.Black;
			this._WspolczynnikKompresji.Location = new System.Drawing.Point(184, 60);
			this._WspolczynnikKompresji.Name = "_WspolczynnikKompresji";
			this._WspolczynnikKompresji.Size = new System.Drawing.Size(60, 20);
			this._WspolczynnikKompresji.TabIndex = 4;
			this._WspolczynnikKompresji.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._WspolczynnikKompresji.Value = new decimal(new int[] {
									90,
									0,
									0,
									0});
			this._WspolczynnikKompresji.ValueChanged += new System.EventHandler(this._WspolczynnikKompresji_ValueChanged);
			this._WspolczynnikKompresji.KeyUp += new System.Windows.Forms.KeyEventHandler(this._WspolczynnikKompresji_KeyUp);
			this._WspolczynnikKompresji.Enter += new System.EventHandler(this._WspolczynnikKompresji_Enter);
			// 
			// _KopiowanieMetadanych
			// 
			this._KopiowanieMetadanych.AutoSize = true;
			this._KopiowanieMetadanych.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._KopiowanieMetadanych.ForeColor = System.Drawing.Color.Black;
			this._KopiowanieMetadanych.Location = new System.Drawing.Point(9, 56);
			this._KopiowanieMetadanych.Name = "_KopiowanieMetadanych";
			this._KopiowanieMetadanych.Size = new System.Drawing.Size(174, 17);
			this._KopiowanieMetadanych.TabIndex = 2;
			this._KopiowanieMetadanych.Text = "Kopiowanie metadanych (EXIF)";
			this._KopiowanieMetadanych.UseVisualStyleBackColor = true;
			this._KopiowanieMetadanych.CheckedChanged += new System.EventHandler(this._KopiowanieMetadanych_CheckedChanged);
			// 
			// _UwzglednieniePodkatalogow
			// 
			this._UwzglednieniePodkatalogow.AutoSize = true;
			this._UwzglednieniePodkatalogow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._UwzglednieniePodkatalogow.ForeColor = System.Drawing.Color.Black;
			this._UwzglednieniePodkatalogow.Location = new System.Drawing.Point(9, 37);
			this._UwzglednieniePodkatalogow.Name = "_UwzglednieniePodkatalogow";
			this._UwzglednieniePodkatalogow.Size = new System.Drawing.Size(165, 17);
			this._UwzglednieniePodkatalogow.TabIndex = 1;
			this._UwzglednieniePodkatalogow.Text = "Uwzględnienie podkatalogów";
			this._UwzglednieniePodkatalogow.UseVisualStyleBackColor = true;
			this._UwzglednieniePodkatalogow.CheckedChanged += new System.EventHandler(this._UwzglednieniePodkatalogow_CheckedChanged);
			// 
			// _OsobnyKatalogDocelowy
			// 
			this._OsobnyKatalogDocelowy.AutoSize = true;
			this._OsobnyKatalogDocelowy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._OsobnyKatalogDocelowy.ForeColor = System.Drawing.Color.Black;
			this._OsobnyKatalogDocelowy.Location = new System.Drawing.Point(9, 75);
			this._OsobnyKatalogDocelowy.Name = "_OsobnyKatalogDocelowy";
			this._OsobnyKatalogDocelowy.Size = new System.Drawing.Size(195, 17);
			this._OsobnyKatalogDocelowy.TabIndex = 3;
			this._OsobnyKatalogDocelowy.Text = "Zapis obrazów w osobnym katalogu";
			this._OsobnyKatalogDocelowy.UseVisualStyleBackColor = true;
			this._OsobnyKatalogDocelowy.CheckedChanged += new System.EventHandler(this._OsobnyKatalogDocelowy_CheckedChanged);
			// 
			// _KatalogAplikacji
			// 
			this._KatalogAplikacji.AutoSize = true;
			this._KatalogAplikacji.Enabled = false;
			this._KatalogAplikacji.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._KatalogAplikacji.ForeColor = System.Drawing.Color.Black;
			this._KatalogAplikacji.Location = new System.Drawing.Point(28, 94);
			this._KatalogAplikacji.Name = "_KatalogAplikacji";
			this._KatalogAplikacji.Size = new System.Drawing.Size(197, 17);
			this._KatalogAplikacji.TabIndex = 4;
			this._KatalogAplikacji.Text = "Zapis w katalogu z plikiem programu";
			this._KatalogAplikacji.UseVisualStyleBackColor = true;
			this._KatalogAplikacji.CheckedChanged += new System.EventHandler(this._KatalogAplikacji_CheckedChanged);
			// 
			// _PominiecieMniejszychObrazow
			// 
			this._PominiecieMniejszychObrazow.AutoSize = true;
			this._PominiecieMniejszychObrazow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._PominiecieMniejszychObrazow.ForeColor = System.Drawing.Color.Black;
			this._PominiecieMniejszychObrazow.Location = new System.Drawing.Point(9, 18);
			this._PominiecieMniejszychObrazow.Name = "_PominiecieMniejszychObrazow";
			this._PominiecieMniejszychObrazow.Size = new System.Drawing.Size(174, 17);
			this._PominiecieMniejszychObrazow.TabIndex = 0;
			this._PominiecieMniejszychObrazow.Text = "Pominięcie mniejszych obrazów";
			this._PominiecieMniejszychObrazow.UseVisualStyleBackColor = true;
			this._PominiecieMniejszychObrazow.CheckedChanged += new System.EventHandler(this._PominiecieMniejszychObrazow_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(6, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "Nazwa ustawień:";
			// 
			// _Nazwa
			// 
			this._Nazwa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._Nazwa.ForeColor = System.Drawing.Color.Black;
			this._Nazwa.Location = new System.Drawing.Point(107, 15);
			this._Nazwa.MaxLength = 20;
			this._Nazwa.Name = "_Nazwa";
			this._Nazwa.Size = new System.Drawing.Size(136, 20);
			this._Nazwa.TabIndex = 0;
			this._Nazwa.Text = "Resizer";
			this._Nazwa.TextChanged += new System.EventHandler(this._Nazwa_TextChanged);
			this._Nazwa.Enter += new System.EventHandler(this._Nazwa_Enter);
			// 
			// _ZachowanieStruktur
			// 
			this._ZachowanieStruktur.AutoSize = true;
			this._ZachowanieStruktur.Enabled = false;
			this._ZachowanieStruktur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._ZachowanieStruktur.ForeColor = System.Drawing.Color.Black;
			this._ZachowanieStruktur.Location = new System.Drawing.Point(28, 113);
			this._ZachowanieStruktur.Name = "_ZachowanieStruktur";
			this._ZachowanieStruktur.Size = new System.Drawing.Size(198, 17);
			this._ZachowanieStruktur.TabIndex = 5;
			this._ZachowanieStruktur.Text = "Zachowanie struktury podkatalogów";
			this._ZachowanieStruktur.UseVisualStyleBackColor = true;
			this._ZachowanieStruktur.CheckedChanged += new System.EventHandler(this._ZachowanieStruktur_CheckedChanged);
			// 
			// _ZnakWodny
			// 
			this._ZnakWodny.AutoSize = true;
			this._ZnakWodny.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._ZnakWodny.ForeColor = System.Drawing.Color.Black;
			this._ZnakWodny.Location = new System.Drawing.Point(501, 195);
			this._ZnakWodny.Name = "_ZnakWodny";
			this._ZnakWodny.Size = new System.Drawing.Size(85, 17);
			this._ZnakWodny.TabIndex = 4;
			this._ZnakWodny.Text = "Znak wodny";
			this._ZnakWodny.UseVisualStyleBackColor = true;
			this._ZnakWodny.CheckedChanged += new System.EventHandler(this._ZnakWodny_CheckedChanged);
			// 
			// _Polozenie9
			// 
			this._Polozenie9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie9.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie9.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie9.Image")));
			this._Polozenie9.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this._Polozenie9.Location = new System.Drawing.Point(63, 58);
			this._Polozenie9.Name = "_Polozenie9";
			this._Polozenie9.Size = new System.Drawing.Size(28, 21);
			this._Polozenie9.TabIndex = 10;
			this._Polozenie9.UseVisualStyleBackColor = true;
			this._Polozenie9.CheckedChanged += new System.EventHandler(this._Polozenie9_CheckedChanged);
			// 
			// _Polozenie2
			// 
			this._Polozenie2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie2.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie2.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie2.Image")));
			this._Polozenie2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this._Polozenie2.Location = new System.Drawing.Point(35, 16);
			this._Polozenie2.Name = "_Polozenie2";
			this._Polozenie2.Size = new System.Drawing.Size(28, 21);
			this._Polozenie2.TabIndex = 3;
			this._Polozenie2.UseVisualStyleBackColor = true;
			this._Polozenie2.CheckedChanged += new System.EventHandler(this._Polozenie2_CheckedChanged);
			// 
			// _Polozenie3
			// 
			this._Polozenie3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie3.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie3.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie3.Image")));
			this._Polozenie3.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this._Polozenie3.Location = new System.Drawing.Point(63, 16);
			this._Polozenie3.Name = "_Polozenie3";
			this._Polozenie3.Size = new System.Drawing.Size(28, 21);
			this._Polozenie3.TabIndex = 4;
			this._Polozenie3.UseVisualStyleBackColor = true;
			this._Polozenie3.CheckedChanged += new System.EventHandler(this._Polozenie3_CheckedChanged);
			// 
			// _Polozenie4
			// 
			this._Polozenie4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie4.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie4.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie4.Image")));
			this._Polozenie4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Polozenie4.Location = new System.Drawing.Point(7, 37);
			this._Polozenie4.Name = "_Polozenie4";
			this._Polozenie4.Size = new System.Drawing.Size(28, 21);
			this._Polozenie4.TabIndex = 5;
			this._Polozenie4.UseVisualStyleBackColor = true;
			this._Polozenie4.CheckedChanged += new System.EventHandler(this._Polozenie4_CheckedChanged);
			// 
			// _Polozenie5
			// 
			this._Polozenie5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie5.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie5.Checked = true;
			this._Polozenie5.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie5.Image")));
			this._Polozenie5.Location = new System.Drawing.Point(35, 37);
			this._Polozenie5.Name = "_Polozenie5";
			this._Polozenie5.Size = new System.Drawing.Size(28, 21);
			this._Polozenie5.TabIndex = 6;
			this._Polozenie5.TabStop = true;
			this._Polozenie5.UseVisualStyleBackColor = true;
			this._Polozenie5.CheckedChanged += new System.EventHandler(this._Polozenie5_CheckedChanged);
			// 
			// _Polozenie7
			// 
			this._Polozenie7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie7.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie7.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie7.Image")));
			this._Polozenie7.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._Polozenie7.Location = new System.Drawing.Point(7, 58);
			this._Polozenie7.Name = "_Polozenie7";
			this._Polozenie7.Size = new System.Drawing.Size(28, 21);
			this._Polozenie7.TabIndex = 8;
			this._Polozenie7.UseVisualStyleBackColor = true;
			this._Polozenie7.CheckedChanged += new System.EventHandler(this._Polozenie7_CheckedChanged);
			// 
			// _Polozenie8
			// 
			this._Polozenie8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie8.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie8.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie8.Image")));
			this._Polozenie8.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this._Polozenie8.Location = new System.Drawing.Point(35, 58);
			this._Polozenie8.Name = "_Polozenie8";
			this._Polozenie8.Size = new System.Drawing.Size(28, 21);
			this._Polozenie8.TabIndex = 9;
			this._Polozenie8.UseVisualStyleBackColor = true;
			this._Polozenie8.CheckedChanged += new System.EventHandler(this._Polozenie8_CheckedChanged);
			// 
			// _Polozenie6
			// 
			this._Polozenie6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie6.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie6.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie6.Image")));
			this._Polozenie6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._Polozenie6.Location = new System.Drawing.Point(63, 37);
			this._Polozenie6.Name = "_Polozenie6";
			this._Polozenie6.Size = new System.Drawing.Size(28, 21);
			this._Polozenie6.TabIndex = 7;
			this._Polozenie6.UseVisualStyleBackColor = true;
			this._Polozenie6.CheckedChanged += new System.EventHandler(this._Polozenie6_CheckedChanged);
			// 
			// _Polozenie1
			// 
			this._Polozenie1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._Polozenie1.Appearance = System.Windows.Forms.Appearance.Button;
			this._Polozenie1.Image = ((System.Drawing.Image)(resources.GetObject("_Polozenie1.Image")));
			this._Polozenie1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this._Polozenie1.Location = new System.Drawing.Point(7, 16);
			this._Polozenie1.Name = "_Polozenie1";
			this._Polozenie1.Size = new System.Drawing.Size(28, 21);
			this._Polozenie1.TabIndex = 2;
			this._Polozenie1.UseVisualStyleBackColor = true;
			this._Polozenie1.CheckedChanged += new System.EventHandler(this._Polozenie1_CheckedChanged);
			// 
			// _DataWykonania
			// 
			this._DataWykonania.AutoSize = true;
			this._DataWykonania.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._DataWykonania.ForeColor = System.Drawing.Color.Black;
			this._DataWykonania.Location = new System.Drawing.Point(501, 13);
			this._DataWykonania.Name = "_DataWykonania";
			this._DataWykonania.Size = new System.Drawing.Size(139, 17);
			this._DataWykonania.TabIndex = 0;
			this._DataWykonania.Text = "Data wykonania zdjęcia";
			this._DataWykonania.UseVisualStyleBackColor = true;
			this._DataWykonania.CheckedChanged += new System.EventHandler(this._DataWykonania_CheckedChanged);
			// 
			// _Ramka
			// 
			this._Ramka.AutoSize = true;
			this._Ramka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._Ramka.ForeColor = System.Drawing.Color.Black;
			this._Ramka.Location = new System.Drawing.Point(501, 104);
			this._Ramka.Name = "_Ramka";
			this._Ramka.Size = new System.Drawing.Size(60, 17);
			this._Ramka.TabIndex = 2;
			this._Ramka.Text = "Ramka";
			this._Ramka.UseVisualStyleBackColor = true;
			this._Ramka.CheckedChanged += new System.EventHandler(this._Ramka_CheckedChanged);
			// 
			// _SzerokoscRamki
			// 
			this._SzerokoscRamki.Increment = new decimal(new int[] {
									5,
									0,
									0,
									0});
			this._SzerokoscRamki.Location = new System.Drawing.Point(101, 16);
			this._SzerokoscRamki.Maximum = new decimal(new int[] {
									99,
									0,
									0,
									0});
			this._SzerokoscRamki.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this._SzerokoscRamki.Name = "_SzerokoscRamki";
			this._SzerokoscRamki.Size = new System.Drawing.Size(39, 20);
			this._SzerokoscRamki.TabIndex = 1;
			this._SzerokoscRamki.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._SzerokoscRamki.Value = new decimal(new int[] {
									15,
									0,
									0,
									0});
			this._SzerokoscRamki.ValueChanged += new System.EventHandler(this._SzerokoscRamki_ValueChanged);
			this._SzerokoscRamki.KeyUp += new System.Windows.Forms.KeyEventHandler(this._SzerokoscRamki_KeyUp);
			this._SzerokoscRamki.Enter += new System.EventHandler(this._SzerokoscRamki_Enter);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 39);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 13);
			this.label6.TabIndex = 2;
			this.label6.Text = "Kolor czcionki:";
			// 
			// _PrzezroczystoscDaty
			// 
			this._PrzezroczystoscDaty.Location = new System.Drawing.Point(101, 58);
			this._PrzezroczystoscDaty.Maximum = new decimal(new int[] {
									9,
									0,
									0,
									0});
			this._PrzezroczystoscDaty.Name = "_PrzezroczystoscDaty";
			this._PrzezroczystoscDaty.Size = new System.Drawing.Size(39, 20);
			this._PrzezroczystoscDaty.TabIndex = 5;
			this._PrzezroczystoscDaty.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._PrzezroczystoscDaty.ValueChanged += new System.EventHandler(this._PrzezroczystoscDaty_ValueChanged);
			this._PrzezroczystoscDaty.KeyUp += new System.Windows.Forms.KeyEventHandler(this._PrzezroczystoscDaty_KeyUp);
			this._PrzezroczystoscDaty.Enter += new System.EventHandler(this._PrzezroczystoscDaty_Enter);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 60);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(86, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Przeźroczystość:";
			// 
			// _WielkoscDaty
			// 
			this._WielkoscDaty.Location = new System.Drawing.Point(101, 16);
			this._WielkoscDaty.Maximum = new decimal(new int[] {
									9,
									0,
									0,
									0});
			this._WielkoscDaty.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this._WielkoscDaty.Name = "_WielkoscDaty";
			this._WielkoscDaty.Size = new System.Drawing.Size(39, 20);
			this._WielkoscDaty.TabIndex = 1;
			this._WielkoscDaty.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._WielkoscDaty.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this._WielkoscDaty.ValueChanged += new System.EventHandler(this._WielkoscDaty_ValueChanged);
			this._WielkoscDaty.KeyUp += new System.Windows.Forms.KeyEventHandler(this._WielkoscDaty_KeyUp);
			this._WielkoscDaty.Enter += new System.EventHandler(this._WielkoscDaty_Enter);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Wielkość czcionki:";
			// 
			// _PolozenieDaty1
			// 
			this._PolozenieDaty1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty1.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty1.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty1.Image")));
			this._PolozenieDaty1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this._PolozenieDaty1.Location = new System.Drawing.Point(146, 15);
			this._PolozenieDaty1.Name = "_PolozenieDaty1";
			this._PolozenieDaty1.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty1.TabIndex = 6;
			this._PolozenieDaty1.UseVisualStyleBackColor = true;
			this._PolozenieDaty1.CheckedChanged += new System.EventHandler(this._PolozenieDaty1_CheckedChanged);
			// 
			// _PolozenieDaty9
			// 
			this._PolozenieDaty9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty9.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty9.Checked = true;
			this._PolozenieDaty9.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty9.Image")));
			this._PolozenieDaty9.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this._PolozenieDaty9.Location = new System.Drawing.Point(202, 57);
			this._PolozenieDaty9.Name = "_PolozenieDaty9";
			this._PolozenieDaty9.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty9.TabIndex = 14;
			this._PolozenieDaty9.TabStop = true;
			this._PolozenieDaty9.UseVisualStyleBackColor = true;
			this._PolozenieDaty9.CheckedChanged += new System.EventHandler(this._PolozenieDaty9_CheckedChanged);
			// 
			// _PolozenieDaty8
			// 
			this._PolozenieDaty8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty8.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty8.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty8.Image")));
			this._PolozenieDaty8.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this._PolozenieDaty8.Location = new System.Drawing.Point(174, 57);
			this._PolozenieDaty8.Name = "_PolozenieDaty8";
			this._PolozenieDaty8.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty8.TabIndex = 13;
			this._PolozenieDaty8.UseVisualStyleBackColor = true;
			this._PolozenieDaty8.CheckedChanged += new System.EventHandler(this._PolozenieDaty8_CheckedChanged);
			// 
			// _PolozenieDaty3
			// 
			this._PolozenieDaty3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty3.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty3.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty3.Image")));
			this._PolozenieDaty3.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this._PolozenieDaty3.Location = new System.Drawing.Point(202, 15);
			this._PolozenieDaty3.Name = "_PolozenieDaty3";
			this._PolozenieDaty3.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty3.TabIndex = 8;
			this._PolozenieDaty3.UseVisualStyleBackColor = true;
			this._PolozenieDaty3.CheckedChanged += new System.EventHandler(this._PolozenieDaty3_CheckedChanged);
			// 
			// _PolozenieDaty4
			// 
			this._PolozenieDaty4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty4.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty4.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty4.Image")));
			this._PolozenieDaty4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._PolozenieDaty4.Location = new System.Drawing.Point(146, 36);
			this._PolozenieDaty4.Name = "_PolozenieDaty4";
			this._PolozenieDaty4.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty4.TabIndex = 9;
			this._PolozenieDaty4.UseVisualStyleBackColor = true;
			this._PolozenieDaty4.CheckedChanged += new System.EventHandler(this._PolozenieDaty4_CheckedChanged);
			// 
			// _PolozenieDaty5
			// 
			this._PolozenieDaty5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty5.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty5.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty5.Image")));
			this._PolozenieDaty5.Location = new System.Drawing.Point(174, 36);
			this._PolozenieDaty5.Name = "_PolozenieDaty5";
			this._PolozenieDaty5.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty5.TabIndex = 10;
			this._PolozenieDaty5.UseVisualStyleBackColor = true;
			this._PolozenieDaty5.CheckedChanged += new System.EventHandler(this._PolozenieDaty5_CheckedChanged);
			// 
			// _PolozenieDaty6
			// 
			this._PolozenieDaty6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty6.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty6.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty6.Image")));
			this._PolozenieDaty6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._PolozenieDaty6.Location = new System.Drawing.Point(202, 36);
			this._PolozenieDaty6.Name = "_PolozenieDaty6";
			this._PolozenieDaty6.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty6.TabIndex = 11;
			this._PolozenieDaty6.UseVisualStyleBackColor = true;
			this._PolozenieDaty6.CheckedChanged += new System.EventHandler(this._PolozenieDaty6_CheckedChanged);
			// 
			// _PolozenieDaty7
			// 
			this._PolozenieDaty7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty7.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty7.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty7.Image")));
			this._PolozenieDaty7.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._PolozenieDaty7.Location = new System.Drawing.Point(146, 57);
			this._PolozenieDaty7.Name = "_PolozenieDaty7";
			this._PolozenieDaty7.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty7.TabIndex = 12;
			this._PolozenieDaty7.UseVisualStyleBackColor = true;
			this._PolozenieDaty7.CheckedChanged += new System.EventHandler(this._PolozenieDaty7_CheckedChanged);
			// 
			// _PolozenieDaty2
			// 
			this._PolozenieDaty2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PolozenieDaty2.Appearance = System.Windows.Forms.Appearance.Button;
			this._PolozenieDaty2.Image = ((System.Drawing.Image)(resources.GetObject("_PolozenieDaty2.Image")));
			this._PolozenieDaty2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this._PolozenieDaty2.Location = new System.Drawing.Point(174, 15);
			this._PolozenieDaty2.Name = "_PolozenieDaty2";
			this._PolozenieDaty2.Size = new System.Drawing.Size(28, 21);
			this._PolozenieDaty2.TabIndex = 7;
			this._PolozenieDaty2.UseVisualStyleBackColor = true;
			this._PolozenieDaty2.CheckedChanged += new System.EventHandler(this._PolozenieDaty2_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this._LabelRozmiaru1);
			this.groupBox1.Controls.Add(this._MetodaSkalowania);
			this.groupBox1.Controls.Add(this._Rozmiar1);
			this.groupBox1.Controls.Add(this._Rozmiar2);
			this.groupBox1.Controls.Add(this._LabelRozmiaru2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this._JakoscObrazu);
			this.groupBox1.Controls.Add(this._WspolczynnikKompresji);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBox1.Location = new System.Drawing.Point(6, 53);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(253, 88);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Skalowanie";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this._Nazwa);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBox2.Location = new System.Drawing.Point(6, 5);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(253, 43);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Konfiguracja";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this._PominiecieMniejszychObrazow);
			this.groupBox3.Controls.Add(this._UwzglednieniePodkatalogow);
			this.groupBox3.Controls.Add(this._KopiowanieMetadanych);
			this.groupBox3.Controls.Add(this._OsobnyKatalogDocelowy);
			this.groupBox3.Controls.Add(this._KatalogAplikacji);
			this.groupBox3.Controls.Add(this._ZachowanieStruktur);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBox3.Location = new System.Drawing.Point(264, 5);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(229, 136);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Przetwarzanie";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right))));
			this.groupBox4.Controls.Add(this._ZnakWodny);
			this.groupBox4.Controls.Add(this._Ramka);
			this.groupBox4.Controls.Add(this._Obraz);
			this.groupBox4.Controls.Add(this._DataWykonania);
			this.groupBox4.Controls.Add(this._PanelZnaku);
			this.groupBox4.Controls.Add(this._PanelRamki);
			this.groupBox4.Controls.Add(this._PanelDaty);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBox4.Location = new System.Drawing.Point(6, 146);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(740, 290);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Elementy dodatkowe";
			// 
			// _Obraz
			// 
			this._Obraz.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right))));
			this._Obraz.Image = ((System.Drawing.Image)(resources.GetObject("_Obraz.Image")));
			this._Obraz.InitialImage = null;
			this._Obraz.Location = new System.Drawing.Point(9, 16);
			this._Obraz.Name = "_Obraz";
			this._Obraz.Size = new System.Drawing.Size(477, 264);
			this._Obraz.TabIndex = 3;
			this._Obraz.TabStop = false;
			// 
			// _PanelZnaku
			// 
			this._PanelZnaku.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PanelZnaku.Controls.Add(this._Polozenie1);
			this._PanelZnaku.Controls.Add(this._Polozenie9);
			this._PanelZnaku.Controls.Add(this._Polozenie8);
			this._PanelZnaku.Controls.Add(this._Polozenie2);
			this._PanelZnaku.Controls.Add(this._Polozenie3);
			this._PanelZnaku.Controls.Add(this._Polozenie7);
			this._PanelZnaku.Controls.Add(this._Polozenie4);
			this._PanelZnaku.Controls.Add(this._Polozenie6);
			this._PanelZnaku.Controls.Add(this._Polozenie5);
			this._PanelZnaku.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._PanelZnaku.ForeColor = System.Drawing.Color.Black;
			this._PanelZnaku.Location = new System.Drawing.Point(493, 196);
			this._PanelZnaku.Name = "_PanelZnaku";
			this._PanelZnaku.Size = new System.Drawing.Size(238, 86);
			this._PanelZnaku.TabIndex = 5;
			this._PanelZnaku.TabStop = false;
			// 
			// _PanelRamki
			// 
			this._PanelRamki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PanelRamki.Controls.Add(this._KolorRamkiB);
			this._PanelRamki.Controls.Add(this.label8);
			this._PanelRamki.Controls.Add(this._PrzezroczystoscRamki);
			this._PanelRamki.Controls.Add(this.label9);
			this._PanelRamki.Controls.Add(this.label7);
			this._PanelRamki.Controls.Add(this._SzerokoscRamki);
			this._PanelRamki.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._PanelRamki.ForeColor = System.Drawing.Color.Black;
			this._PanelRamki.Location = new System.Drawing.Point(493, 105);
			this._PanelRamki.Name = "_PanelRamki";
			this._PanelRamki.Size = new System.Drawing.Size(238, 86);
			this._PanelRamki.TabIndex = 3;
			this._PanelRamki.TabStop = false;
			// 
			// _KolorRamkiB
			// 
			this._KolorRamkiB.Appearance = System.Windows.Forms.Appearance.Button;
			this._KolorRamkiB.Location = new System.Drawing.Point(100, 36);
			this._KolorRamkiB.Name = "_KolorRamkiB";
			this._KolorRamkiB.Size = new System.Drawing.Size(41, 22);
			this._KolorRamkiB.TabIndex = 3;
			this._KolorRamkiB.UseVisualStyleBackColor = true;
			this._KolorRamkiB.CheckedChanged += new System.EventHandler(this._KolorRamkiB_CheckedChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 39);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(62, 13);
			this.label8.TabIndex = 2;
			this.label8.Text = "Kolor ramki:";
			// 
			// _PrzezroczystoscRamki
			// 
			this._PrzezroczystoscRamki.Location = new System.Drawing.Point(101, 58);
			this._PrzezroczystoscRamki.Maximum = new decimal(new int[] {
									9,
									0,
									0,
									0});
			this._PrzezroczystoscRamki.Name = "_PrzezroczystoscRamki";
			this._PrzezroczystoscRamki.Size = new System.Drawing.Size(39, 20);
			this._PrzezroczystoscRamki.TabIndex = 5;
			this._PrzezroczystoscRamki.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._PrzezroczystoscRamki.Value = new decimal(new int[] {
									3,
									0,
									0,
									0});
			this._PrzezroczystoscRamki.ValueChanged += new System.EventHandler(this._PrzezroczystoscRamki_ValueChanged);
			this._PrzezroczystoscRamki.KeyUp += new System.Windows.Forms.KeyEventHandler(this._PrzezroczystoscRamki_KeyUp);
			this._PrzezroczystoscRamki.Enter += new System.EventHandler(this._PrzezroczystoscRamki_Enter);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 60);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(86, 13);
			this.label9.TabIndex = 4;
			this.label9.Text = "Przeźroczystość:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 18);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "Szerokość ramki:";
			// 
			// _PanelDaty
			// 
			this._PanelDaty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this._PanelDaty.Controls.Add(this._WielkoscDaty);
			this._PanelDaty.Controls.Add(this._KolorDatyB);
			this._PanelDaty.Controls.Add(this.label6);
			this._PanelDaty.Controls.Add(this.label3);
			this._PanelDaty.Controls.Add(this._PrzezroczystoscDaty);
			this._PanelDaty.Controls.Add(this._PolozenieDaty2);
			this._PanelDaty.Controls.Add(this.label5);
			this._PanelDaty.Controls.Add(this._PolozenieDaty7);
			this._PanelDaty.Controls.Add(this._PolozenieDaty6);
			this._PanelDaty.Controls.Add(this._PolozenieDaty5);
			this._PanelDaty.Controls.Add(this._PolozenieDaty1);
			this._PanelDaty.Controls.Add(this._PolozenieDaty4);
			this._PanelDaty.Controls.Add(this._PolozenieDaty9);
			this._PanelDaty.Controls.Add(this._PolozenieDaty3);
			this._PanelDaty.Controls.Add(this._PolozenieDaty8);
			this._PanelDaty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._PanelDaty.ForeColor = System.Drawing.Color.Black;
			this._PanelDaty.Location = new System.Drawing.Point(493, 14);
			this._PanelDaty.Name = "_PanelDaty";
			this._PanelDaty.Size = new System.Drawing.Size(238, 86);
			this._PanelDaty.TabIndex = 1;
			this._PanelDaty.TabStop = false;
			// 
			// _KolorDatyB
			// 
			this._KolorDatyB.Appearance = System.Windows.Forms.Appearance.Button;
			this._KolorDatyB.Location = new System.Drawing.Point(100, 36);
			this._KolorDatyB.Name = "_KolorDatyB";
			this._KolorDatyB.Size = new System.Drawing.Size(41, 22);
			this._KolorDatyB.TabIndex = 3;
			this._KolorDatyB.UseVisualStyleBackColor = true;
			this._KolorDatyB.CheckedChanged += new System.EventHandler(this._KolorDatyB_CheckedChanged);
			// 
			// _UsunZnak
			// 
			this._UsunZnak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._UsunZnak.ForeColor = System.Drawing.Color.Black;
			this._UsunZnak.Image = ((System.Drawing.Image)(resources.GetObject("_UsunZnak.Image")));
			this._UsunZnak.Location = new System.Drawing.Point(704, 395);
			this._UsunZnak.Name = "_UsunZnak";
			this._UsunZnak.Size = new System.Drawing.Size(26, 26);
			this._UsunZnak.TabIndex = 13;
			this._ToolTip.SetToolTip(this._UsunZnak, "Dodaj bieżące ustawienia do listy");
			this._UsunZnak.UseVisualStyleBackColor = true;
			this._UsunZnak.Click += new System.EventHandler(this._UsunZnak_Click);
			// 
			// _ZapiszZnak
			// 
			this._ZapiszZnak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._ZapiszZnak.ForeColor = System.Drawing.Color.Black;
			this._ZapiszZnak.Image = ((System.Drawing.Image)(resources.GetObject("_ZapiszZnak.Image")));
			this._ZapiszZnak.Location = new System.Drawing.Point(678, 395);
			this._ZapiszZnak.Name = "_ZapiszZnak";
			this._ZapiszZnak.Size = new System.Drawing.Size(26, 26);
			this._ZapiszZnak.TabIndex = 12;
			this._ToolTip.SetToolTip(this._ZapiszZnak, "Dodaj bieżące ustawienia do listy");
			this._ZapiszZnak.UseVisualStyleBackColor = true;
			this._ZapiszZnak.Click += new System.EventHandler(this._ZapiszZnak_Click);
			// 
			// _WczytajZnak
			// 
			this._WczytajZnak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._WczytajZnak.ForeColor = System.Drawing.Color.Black;
			this._WczytajZnak.Image = ((System.Drawing.Image)(resources.GetObject("_WczytajZnak.Image")));
			this._WczytajZnak.Location = new System.Drawing.Point(652, 395);
			this._WczytajZnak.Name = "_WczytajZnak";
			this._WczytajZnak.Size = new System.Drawing.Size(26, 26);
			this._WczytajZnak.TabIndex = 11;
			this._ToolTip.SetToolTip(this._WczytajZnak, "Dodaj bieżące ustawienia do listy");
			this._WczytajZnak.UseVisualStyleBackColor = true;
			this._WczytajZnak.Click += new System.EventHandler(this._WczytajZnak_Click);
			// 
			// _ColorDialog
			// 
			this._ColorDialog.FullOpen = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this._BiezacaKonfiguracja);
			this.groupBox5.Controls.Add(this._UsunZListy);
			this.groupBox5.Controls.Add(this._DodajDoListy);
			this.groupBox5.Controls.Add(this._ListaWyslijDo);
			this.groupBox5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBox5.Location = new System.Drawing.Point(499, 5);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(247, 136);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Lista \'Wyślij do\' menu kontekstowego";
			// 
			// _BiezacaKonfiguracja
			// 
			this._BiezacaKonfiguracja.AutoSize = true;
			this._BiezacaKonfiguracja.ForeColor = System.Drawing.Color.Black;
			this._BiezacaKonfiguracja.Location = new System.Drawing.Point(6, 114);
			this._BiezacaKonfiguracja.Name = "_BiezacaKonfiguracja";
			this._BiezacaKonfiguracja.Size = new System.Drawing.Size(41, 13);
			this._BiezacaKonfiguracja.TabIndex = 3;
			this._BiezacaKonfiguracja.Text = "label10";
			// 
			// _UsunZListy
			// 
			this._UsunZListy.ForeColor = System.Drawing.Color.Black;
			this._UsunZListy.Image = ((System.Drawing.Image)(resources.GetObject("_UsunZListy.Image")));
			this._UsunZListy.Location = new System.Drawing.Point(217, 38);
			this._UsunZListy.Name = "_UsunZListy";
			this._UsunZListy.Size = new System.Drawing.Size(23, 23);
			this._UsunZListy.TabIndex = 2;
			this._ToolTip.SetToolTip(this._UsunZListy, "Usuń zaznaczoną pozycję z listy");
			this._UsunZListy.UseVisualStyleBackColor = true;
			this._UsunZListy.Click += new System.EventHandler(this._UsunZListy_Click);
			// 
			// _DodajDoListy
			// 
			this._DodajDoListy.ForeColor = System.Drawing.Color.Black;
			this._DodajDoListy.Image = ((System.Drawing.Image)(resources.GetObject("_DodajDoListy.Image")));
			this._DodajDoListy.Location = new System.Drawing.Point(217, 15);
			this._DodajDoListy.Name = "_DodajDoListy";
			this._DodajDoListy.Size = new System.Drawing.Size(23, 23);
			this._DodajDoListy.TabIndex = 1;
			this._ToolTip.SetToolTip(this._DodajDoListy, "Dodaj bieżące ustawienia do listy");
			this._DodajDoListy.UseVisualStyleBackColor = true;
			this._DodajDoListy.Click += new System.EventHandler(this._DodajDoListy_Click);
			// 
			// _ListaWyslijDo
			// 
			this._ListaWyslijDo.ForeColor = System.Drawing.Color.Black;
			this._ListaWyslijDo.FormattingEnabled = true;
			this._ListaWyslijDo.Location = new System.Drawing.Point(8, 16);
			this._ListaWyslijDo.Name = "_ListaWyslijDo";
			this._ListaWyslijDo.Size = new System.Drawing.Size(208, 95);
			this._ListaWyslijDo.Sorted = true;
			this._ListaWyslijDo.TabIndex = 0;
			this._ListaWyslijDo.SelectedIndexChanged += new System.EventHandler(this._ListaWyslijDo_SelectedIndexChanged);
			// 
			// _Jezyk
			// 
			this._Jezyk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this._Jezyk.ContextMenuStrip = this._MenuJezyka;
			this._Jezyk.ForeColor = System.Drawing.Color.Black;
			this._Jezyk.Image = ((System.Drawing.Image)(resources.GetObject("_Jezyk.Image")));
			this._Jezyk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Jezyk.Location = new System.Drawing.Point(101, 441);
			this._Jezyk.Name = "_Jezyk";
			this._Jezyk.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
			this._Jezyk.Size = new System.Drawing.Size(90, 26);
			this._Jezyk.TabIndex = 9;
			this._Jezyk.Text = "Język";
			this._Jezyk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ToolTip.SetToolTip(this._Jezyk, "Język");
			this._Jezyk.UseVisualStyleBackColor = true;
			this._Jezyk.Click += new System.EventHandler(this._Jezyk_Click);
			// 
			// _MenuJezyka
			// 
			this._MenuJezyka.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this._JezykAngielski,
									this._JezykPolski});
			this._MenuJezyka.Name = "_MenuJezyka";
			this._MenuJezyka.Size = new System.Drawing.Size(113, 48);
			// 
			// _JezykAngielski
			// 
			this._JezykAngielski.Name = "_JezykAngielski";
			this._JezykAngielski.Size = new System.Drawing.Size(112, 22);
			this._JezykAngielski.Tag = "en";
			this._JezykAngielski.Text = "English";
			this._JezykAngielski.Click += new System.EventHandler(this._JezykAngielski_Click);
			// 
			// _JezykPolski
			// 
			this._JezykPolski.Name = "_JezykPolski";
			this._JezykPolski.Size = new System.Drawing.Size(112, 22);
			this._JezykPolski.Tag = "pl";
			this._JezykPolski.Text = "Polski";
			this._JezykPolski.Click += new System.EventHandler(this._JezykPolski_Click);
			// 
			// _OpenFileDialog
			// 
			this._OpenFileDialog.DefaultExt = "png";
			this._OpenFileDialog.Filter = "PNG (*.png)|*.png";
			// 
			// _SaveFileDialog
			// 
			this._SaveFileDialog.DefaultExt = "png";
			this._SaveFileDialog.Filter = "PNG (*.png)|*.png";
			// 
			// _Informacje
			// 
			this._Informacje.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this._Informacje.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._Informacje.ForeColor = System.Drawing.Color.Black;
			this._Informacje.Image = ((System.Drawing.Image)(resources.GetObject("_Informacje.Image")));
			this._Informacje.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Informacje.Location = new System.Drawing.Point(5, 441);
			this._Informacje.Name = "_Informacje";
			this._Informacje.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
			this._Informacje.Size = new System.Drawing.Size(90, 26);
			this._Informacje.TabIndex = 4;
			this._Informacje.Text = "Informacje";
			this._Informacje.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Informacje.UseVisualStyleBackColor = true;
			this._Informacje.Click += new System.EventHandler(this._Informacje_Click);
			// 
			// _Kopiuj
			// 
			this._Kopiuj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._Kopiuj.ForeColor = System.Drawing.Color.Black;
			this._Kopiuj.Image = ((System.Drawing.Image)(resources.GetObject("_Kopiuj.Image")));
			this._Kopiuj.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Kopiuj.Location = new System.Drawing.Point(561, 441);
			this._Kopiuj.Name = "_Kopiuj";
			this._Kopiuj.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
			this._Kopiuj.Size = new System.Drawing.Size(90, 26);
			this._Kopiuj.TabIndex = 6;
			this._Kopiuj.Text = "Kopiuj";
			this._Kopiuj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Kopiuj.UseVisualStyleBackColor = true;
			this._Kopiuj.Click += new System.EventHandler(this._Kopiuj_Click);
			// 
			// _Zapisz
			// 
			this._Zapisz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._Zapisz.ForeColor = System.Drawing.Color.Black;
			this._Zapisz.Image = ((System.Drawing.Image)(resources.GetObject("_Zapisz.Image")));
			this._Zapisz.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Zapisz.Location = new System.Drawing.Point(465, 441);
			this._Zapisz.Name = "_Zapisz";
			this._Zapisz.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
			this._Zapisz.Size = new System.Drawing.Size(90, 26);
			this._Zapisz.TabIndex = 5;
			this._Zapisz.Text = "Zapisz";
			this._Zapisz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Zapisz.UseVisualStyleBackColor = true;
			this._Zapisz.Click += new System.EventHandler(this._Zapisz_Click);
			// 
			// _Anuluj
			// 
			this._Anuluj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._Anuluj.ForeColor = System.Drawing.Color.Black;
			this._Anuluj.Image = ((System.Drawing.Image)(resources.GetObject("_Anuluj.Image")));
			this._Anuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Anuluj.Location = new System.Drawing.Point(657, 441);
			this._Anuluj.Name = "_Anuluj";
			this._Anuluj.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
			this._Anuluj.Size = new System.Drawing.Size(90, 26);
			this._Anuluj.TabIndex = 7;
			this._Anuluj.Text = "Anuluj";
			this._Anuluj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Anuluj.UseVisualStyleBackColor = true;
			this._Anuluj.Click += new System.EventHandler(this._Anuluj_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(753, 473);
			this.Controls.Add(this._UsunZnak);
			this.Controls.Add(this._ZapiszZnak);
			this.Controls.Add(this._Jezyk);
			this.Controls.Add(this._WczytajZnak);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._Informacje);
			this.Controls.Add(this._Kopiuj);
			this.Controls.Add(this._Zapisz);
			this.Controls.Add(this._Anuluj);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BRIVAVIK-Configurator";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this._Rozmiar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._Rozmiar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._WspolczynnikKompresji)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SzerokoscRamki)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._PrzezroczystoscDaty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._WielkoscDaty)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._Obraz)).EndInit();
			this._PanelZnaku.ResumeLayout(false);
			this._PanelRamki.ResumeLayout(false);
			this._PanelRamki.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PrzezroczystoscRamki)).EndInit();
			this._PanelDaty.ResumeLayout(false);
			this._PanelDaty.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this._MenuJezyka.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Konstruktor obiektu.
		/// </summary>
		public Form1(Configuration config)
		{
			// Handlers are wired here, so every later assignment in this constructor runs them.
			InitializeComponent();
			// Kept before Config is touched because the redraw handlers fired below read _Image.
			_Image = (Bitmap)_Obraz.Image;
			_Data = DateTime.Now;
			// Must come before the control assignments that follow, since each one fires a handler
			// that writes to Config.
			Config = config;
			
			// Wczytanie właściwości
			if (Config.JakoscObrazu == JakoscObrazu.Limit)
			{
				// The range is set before the value because NumericUpDown throws when Value falls
				// outside Minimum..Maximum. The Limit mode takes 1–5000, every other mode 0–100.
				_WspolczynnikKompresji.Minimum = 1;
				_WspolczynnikKompresji.Maximum = 5000;
			}
			else
			{
				_WspolczynnikKompresji.Minimum = 0;
				_WspolczynnikKompresji.Maximum = 100;
			}
			
			// Each assignment below fires its handler, which writes the same value back into
			// Config and calls Aktualizuj.
			_Nazwa.Text = config.Nazwa;
			_MetodaSkalowania.SelectedIndex = (int)config.MetodaSkalowania;
			_Rozmiar1.Value = config.Rozmiar1;
			_Rozmiar2.Value = config.Rozmiar2;
			_JakoscObrazu.SelectedIndex = (int)config.JakoscObrazu;
			_WspolczynnikKompresji.Value = config.WspolczynnikKompresji;
			_KopiowanieMetadanych.Checked = config.KopiowanieMetadanych;
			_UwzglednieniePodkatalogow.Checked = config.UwzglednieniePodkatalogow;
			_OsobnyKatalogDocelowy.Checked = config.OsobnyKatalogDocelowy;
			_ZachowanieStruktur.Checked = config.ZachowanieStrukturyPodkatalogow;
			_KatalogAplikacji.Checked = config.ZapisWKataloguAplikacji;
			_PominiecieMniejszychObrazow.Checked = config.PominiecieMniejszychObrazow;
			
			// Wczytanie daty
			_DataWykonania.Checked = config.DataWykonania;
			// Assigning through the _KolorDaty property snaps the colour and paints the swatch on
			// the colour button.
			_WielkoscDaty.Value = config.WielkoscCzcionki;
			_KolorDaty = config.KolorCzcionki;
			_PrzezroczystoscDaty.Value = config.PrzezroczystoscCzcionki;
			// Only positions 1 to 9 select a radio; any other stored value leaves the date
			// position group with nothing checked.
			if (_DataWykonania.Checked)
			{
				switch (Config.PolozenieDaty)
				{
					case 1:
						_PolozenieDaty1.Checked = true;
						break;
					case 2:
						_PolozenieDaty2.Checked = true;
						break;
					case 3:
						_PolozenieDaty3.Checked = true;
						break;
					case 4:
						_PolozenieDaty4.Checked = true;
						break;
					case 5:
						_PolozenieDaty5.Checked = true;
						break;
					case 6:
						_PolozenieDaty6.Checked = true;
						break;
					case 7:
						_PolozenieDaty7.Checked = true;
						break;
					case 8:
						_PolozenieDaty8.Checked = true;
						break;
					case 9:
						_PolozenieDaty9.Checked = true;
						break;
				}
				_PanelDaty.Enabled = true;
			}
			else
			{
				// Clearing all nine radios fires their handlers. Those handlers write Config only
				// when a radio becomes checked, so the stored position survives and is reselected
				// when the date is switched back on.
				_PolozenieDaty1.Checked = false;
				_PolozenieDaty2.Checked = false;
				_PolozenieDaty3.Checked = false;
				_PolozenieDaty4.Checked = false;
				_PolozenieDaty5.Checked = false;
				_PolozenieDaty6.Checked = false;
				_PolozenieDaty7.Checked = false;
				_PolozenieDaty8.Checked = false;
				_PolozenieDaty9.Checked = false;
				_PanelDaty.Enabled = false;
			}
			
			// Wczytanie ramki
			_Ramka.Checked = config.Ramka;
			_SzerokoscRamki.Value = config.SzerokoscRamki;
			// Goes through the snapping property, like the date colour above.
			_KolorRamki = config.KolorRamki;
			_PrzezroczystoscRamki.Value = config.PrzezroczystoscRamki;
			_PanelRamki.Enabled = config.Ramka;
			
			// Wczytanie znaku wodnego
			_ZnakWodny.Checked = Config.ZnakWodny;
			// Same pattern as the date position: a value from 1 to 9 selects its radio, and the
			// disabled branch clears the radios without touching Config.PolozenieZnaku.
			if (_ZnakWodny.Checked)
			{
				switch (Config.PolozenieZnaku)
				{
					case 1:
						_Polozenie1.Checked = true;
						break;
					case 2:
						_Polozenie2.Checked = true;
						break;
					case 3:
						_Polozenie3.Checked = true;
						break;
					case 4:
						_Polozenie4.Checked = true;
						break;
					case 5:
						_Polozenie5.Checked = true;
						break;
					case 6:
						_Polozenie6.Checked = true;
						break;
					case 7:
						_Polozenie7.Checked = true;
						break;
					case 8:
						_Polozenie8.Checked = true;
						break;
					case 9:
						_Polozenie9.Checked = true;
						break;
				}
				_PanelZnaku.Enabled = true;
			}
			else
			{
				_Polozenie1.Checked = false;
				_Polozenie2.Checked = false;
				_Polozenie3.Checked = false;
				_Polozenie4.Checked = false;
				_Polozenie5.Checked = false;
				_Polozenie6.Checked = false;
				_Polozenie7.Checked = false;
				_Polozenie8.Checked = false;
				_Polozenie9.Checked = false;
				_PanelZnaku.Enabled = false;
			}
			// Saving or removing the watermark is offered only when Config already holds a
			// watermark bitmap.
			_ZapiszZnak.Enabled = config.ObrazZnakuWodnego != null;
			_UsunZnak.Enabled = config.ObrazZnakuWodnego != null;
			
			// Lists every file in the folder whose name starts with "BRIVAVIK-", with the
			// extension stripped. For example, "BRIVAVIK-abc.exe" becomes "BRIVAVIK-abc". The list
			// box is sorted, so display order follows the names.
			string[] files = Directory.GetFiles(Program.KatalogWyslijDo());
			foreach (string file in files)
			{
				FileInfo fileInfo = new FileInfo(file);
				if (fileInfo.Name.StartsWith("BRIVAVIK-"))
				{
					string s = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
					_ListaWyslijDo.Items.Add(s);
				}
			}
			
			// Aktualizuj runs after the list is filled, so the add button can be disabled when the
			// current configuration is already listed.
			Aktualizuj();
			// Replaces the designer texts with the active language and refills both combo boxes,
			// then reselects their items from Config.
			StringsUpdate();
		}
		#endregion

		#region Właściwości
		/// <summary>
		/// Date font colour with each RGB channel rounded down to a multiple of 17, giving 16
		/// levels per channel. For example, R=200 gives 200/17=11, and 11*17 is 187, while 255
		/// stays 255. Alpha is dropped, so the colour is opaque.
		/// </summary>
		private Color _KolorDaty
		{
			get
			{
				return __KolorDaty;
			}
			set
			{
				__KolorDaty = Color.FromArgb(((value.R / 17) * 17),((value.G / 17) * 17),((value.B / 17) * 17));
				// A 29×12 swatch filled with the snapped colour and outlined in black becomes the
				// image of the colour button.
				Bitmap swatch = new Bitmap(29, 12);
				using (Graphics gfx = Graphics.FromImage(swatch))
				{
					using (Pen pen = new Pen(Color.Black, 1))
					{
						gfx.Clear(__KolorDaty);
						gfx.DrawRectangle(pen, 0, 0, 28, 11);
					}
				}
				_KolorDatyB.Image = swatch;
			}
		}
		/// <summary>
		/// Frame colour, snapped to multiples of 17 per channel and shown on _KolorRamkiB in the
		/// same way as _KolorDaty.
		/// </summary>
		private Color _KolorRamki
		{
			get
			{
				return __KolorRamki;
			}
			set
			{
				__KolorRamki = Color.FromArgb(((value.R / 17) * 17),((value.G / 17) * 17),((value.B / 17) * 17));
				Bitmap swatch = new Bitmap(29, 12);
				using (Graphics gfx = Graphics.FromImage(swatch))
				{
					using (Pen pen = new Pen(Color.Black, 1))
					{
						gfx.Clear(__KolorRamki);
						gfx.DrawRectangle(pen, 0, 0, 28, 11);
					}
				}
				_KolorRamkiB.Image = swatch;
			}
		}
		#endregion

		#region Metody

		#region Przyciski akcji
		/// <summary>
		/// Marks the dialog as saved without copying, then closes it.
		/// </summary>
		void _Zapisz_Click(object sender, EventArgs e)
		{
			Kopia = false;
			Zapis = true;
			Close();
		}
		/// <summary>
		/// Runs the save path first and then raises Kopia, so Kopiuj ends with both flags true.
		/// </summary>
		void _Kopiuj_Click(object sender, EventArgs e)
		{
			_Zapisz_Click(sender, e);
			Kopia = true;
		}
		void _Anuluj_Click(object sender, EventArgs e)
		{
			Close();
		}
		void _Informacje_Click(object sender, EventArgs e)
		{
			new About().ShowDialog();
		}
		/// <summary>
		/// KeyPreview is on, so the form sees these keys before the focused control. Escape closes
		/// without setting Zapis; Enter saves, and Ctrl+Enter also sets Kopia.
		/// </summary>
		void Form1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				return;
			}
			if (e.KeyCode == Keys.Enter)
			{
				_Zapisz_Click(sender, e);
				if (e.Control)
				{
					Kopia = true;
				}
			}
		}
		#endregion
		#region Obsługa pól Configuration ustawiania zaznaczenia całego pola tekstowego po wejściu focusa

		/// <summary>
		/// Selects the whole name on focus; 20 matches the box's MaxLength.
		/// </summary>
		void _Nazwa_Enter(object sender, EventArgs e)
		{
			_Nazwa.Select(0, 20);
		}
		/// <summary>
		/// Selects the spinner text on focus so typing replaces it; 10 characters covers the
		/// largest value, 5000.
		/// </summary>
		void _Rozmiar1_Enter(object sender, EventArgs e)
		{
			_Rozmiar1.Select(0, 10);
		}
		void _Rozmiar2_Enter(object sender, EventArgs e)
		{
			_Rozmiar2.Select(0, 10);
		}
		void _WspolczynnikKompresji_Enter(object sender, EventArgs e)
		{
			_WspolczynnikKompresji.Select(0, 10);
		}
		void _SzerokoscRamki_Enter(object sender, EventArgs e)
		{
			_SzerokoscRamki.Select(0, 10);
		}
		/// <summary>
		/// One character is enough here because this spinner and the two transparency spinners hold
		/// only 0–9.
		/// </summary>
		void _WielkoscDaty_Enter(object sender, EventArgs e)
		{
			_WielkoscDaty.Select(0, 1);
		}
		void _PrzezroczystoscDaty_Enter(object sender, EventArgs e)
		{
			_PrzezroczystoscDaty.Select(0, 1);
		}
		void _PrzezroczystoscRamki_Enter(object sender, EventArgs e)
		{
			_PrzezroczystoscRamki.Select(0, 1);
		}

		#endregion

		#region Zmiana formy podglądu
		
		/// <summary>
		/// Shows or hides the frame settings, moves focus to the width spinner when the frame is
		/// turned on, and then redraws the preview.
		/// </summary>
		void _Ramka_CheckedChanged(object sender, EventArgs e)
		{
			if (_Ramka.Checked)
			{
				_PanelRamki.Enabled = true;
				_SzerokoscRamki.Focus();
				Config.Ramka = true;
			}
			else
			{
				_PanelRamki.Enabled = false;
				Config.Ramka = false;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		/// <summary>
		/// Turning the watermark on without an image first opens the load dialog. In that call the
		/// box is already checked, so the loader only redraws. If no image was loaded, unchecking
		/// re-enters this handler on the off branch, which disables the panel and redraws, and this
		/// call then returns.
		/// </summary>
		void _ZnakWodny_CheckedChanged(object sender, EventArgs e)
		{
			if (_ZnakWodny.Checked)
			{
				if (Config.ObrazZnakuWodnego == null)
				{
					_WczytajZnak_Click(null, null);
				}
				if (Config.ObrazZnakuWodnego == null)
				{
					_ZnakWodny.Checked = false;
					return;
				}
				switch (Config.PolozenieZnaku)
				{
					case 1:
						_Polozenie1.Checked = true;
						break;
					case 2:
						_Polozenie2.Checked = true;
						break;
					case 3:
						_Polozenie3.Checked = true;
						break;
					case 4:
						_Polozenie4.Checked = true;
						break;
					case 5:
						_Polozenie5.Checked = true;
						break;
					case 6:
						_Polozenie6.Checked = true;
						break;
					case 7:
						_Polozenie7.Checked = true;
						break;
					case 8:
						_Polozenie8.Checked = true;
						break;
					case 9:
						_Polozenie9.Checked = true;
						break;
				}
				_PanelZnaku.Enabled = true;
				Config.ZnakWodny = true;
			}
			else
			{
				_Polozenie1.Checked = false;
				_Polozenie2.Checked = false;
				_Polozenie3.Checked = false;
				_Polozenie4.Checked = false;
				_Polozenie5.Checked = false;
				_Polozenie6.Checked = false;
				_Polozenie7.Checked = false;
				_Polozenie8.Checked = false;
				_Polozenie9.Checked = false;
				_PanelZnaku.Enabled = false;
				Config.ZnakWodny = false;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		/// <summary>
		/// Selecting a new radio also fires the handler of the one being cleared. Only the newly
		/// checked one writes Config.PolozenieZnaku, but both redraw the preview.
		/// </summary>
		void _Polozenie1_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie1.Checked)
			{
				Config.PolozenieZnaku = 1;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie2_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie2.Checked)
			{
				Config.PolozenieZnaku = 2;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie3_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie3.Checked)
			{
				Config.PolozenieZnaku = 3;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie4_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie4.Checked)
			{
				Config.PolozenieZnaku = 4;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie5_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie5.Checked)
			{
				Config.PolozenieZnaku = 5;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie6_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie6.Checked)
			{
				Config.PolozenieZnaku = 6;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie7_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie7.Checked)
			{
				Config.PolozenieZnaku = 7;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie8_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie8.Checked)
			{
				Config.PolozenieZnaku = 8;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _Polozenie9_CheckedChanged(object sender, EventArgs e)
		{
			if (_Polozenie9.Checked)
			{
				Config.PolozenieZnaku = 9;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		/// <summary>
		/// Mirrors the constructor's date logic: turning the date on restores the stored position,
		/// enables its panel and focuses the size spinner. Turning it off clears the radios while
		/// keeping Config.PolozenieDaty.
		/// </summary>
		void _DataWykonania_CheckedChanged(object sender, EventArgs e)
		{
			if (_DataWykonania.Checked)
			{
				switch (Config.PolozenieDaty)
				{
					case 1:
						_PolozenieDaty1.Checked = true;
						break;
					case 2:
						_PolozenieDaty2.Checked = true;
						break;
					case 3:
						_PolozenieDaty3.Checked = true;
						break;
					case 4:
						_PolozenieDaty4.Checked = true;
						break;
					case 5:
						_PolozenieDaty5.Checked = true;
						break;
					case 6:
						_PolozenieDaty6.Checked = true;
						break;
					case 7:
						_PolozenieDaty7.Checked = true;
						break;
					case 8:
						_PolozenieDaty8.Checked = true;
						break;
					case 9:
						_PolozenieDaty9.Checked = true;
						break;
				}
				_PanelDaty.Enabled = true;
				Config.DataWykonania = true;
				_WielkoscDaty.Focus();
			}
			else
			{
				_PolozenieDaty1.Checked = false;
				_PolozenieDaty2.Checked = false;
				_PolozenieDaty3.Checked = false;
				_PolozenieDaty4.Checked = false;
				_PolozenieDaty5.Checked = false;
				_PolozenieDaty6.Checked = false;
				_PolozenieDaty7.Checked = false;
				_PolozenieDaty8.Checked = false;
				_PolozenieDaty9.Checked = false;
				_PanelDaty.Enabled = false;
				Config.DataWykonania = false;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		/// <summary>
		/// Same two-handler pattern as the watermark radios; only the radio becoming checked stores
		/// its number in Config.PolozenieDaty.
		/// </summary>
		void _PolozenieDaty1_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty1.Checked)
			{
				Config.PolozenieDaty = 1;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty2_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty2.Checked)
			{
				Config.PolozenieDaty = 2;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty3_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty3.Checked)
			{
				Config.PolozenieDaty = 3;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty4_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty4.Checked)
			{
				Config.PolozenieDaty = 4;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty5_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty5.Checked)
			{
				Config.PolozenieDaty = 5;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty6_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty6.Checked)
			{
				Config.PolozenieDaty = 6;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty7_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty7.Checked)
			{
				Config.PolozenieDaty = 7;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty8_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty8.Checked)
			{
				Config.PolozenieDaty = 8;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PolozenieDaty9_CheckedChanged(object sender, EventArgs e)
		{
			if (_PolozenieDaty9.Checked)
			{
				Config.PolozenieDaty = 9;
			}
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		/// <summary>
		/// The checkbox acts as a push button: its Checked state is reset at once, which re-enters
		/// this handler with false and does nothing. The colour dialog starts from the current
		/// colour. Only OK stores the snapped result in both the property and Config.
		/// </summary>
		void _KolorDatyB_CheckedChanged(object sender, EventArgs e)
		{
			if (_KolorDatyB.Checked)
			{
				_KolorDatyB.Checked = false;
				_ColorDialog.Color = _KolorDaty;
				if (_ColorDialog.ShowDialog() == DialogResult.OK)
				{
					_KolorDaty = _ColorDialog.Color;
					Config.KolorCzcionki = _KolorDaty;
					Aktualizuj();
					_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
				}
			}
		}
		/// <summary>
		/// Frame colour picker, working the same way as the date colour button.
		/// </summary>
		void _KolorRamkiB_CheckedChanged(object sender, EventArgs e)
		{
			if (_KolorRamkiB.Checked)
			{
				_KolorRamkiB.Checked = false;
				_ColorDialog.Color = _KolorRamki;
				if (_ColorDialog.ShowDialog() == DialogResult.OK)
				{
					_KolorRamki = _ColorDialog.Color;
					Config.KolorRamki = _KolorRamki;
					Aktualizuj();
					_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
				}
			}
		}
		/// <summary>
		/// The spinner's range of 1–9 bounds the font size value written to Config.
		/// </summary>
		void _WielkoscDaty_ValueChanged(object sender, EventArgs e)
		{
			Config.WielkoscCzcionki = (int)_WielkoscDaty.Value;
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PrzezroczystoscDaty_ValueChanged(object sender, EventArgs e)
		{
			Config.PrzezroczystoscCzcionki = (int)_PrzezroczystoscDaty.Value;
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _SzerokoscRamki_ValueChanged(object sender, EventArgs e)
		{
			Config.SzerokoscRamki = (int)_SzerokoscRamki.Value;
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		void _PrzezroczystoscRamki_ValueChanged(object sender, EventArgs e)
		{
			Config.PrzezroczystoscRamki = (int)_PrzezroczystoscRamki.Value;
			Aktualizuj();
			_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
		}
		
		/// <summary>
		/// Aktualizacja danych obiektów.
		/// </summary>
		void Aktualizuj()
		{
			// Builds the label "BRIVAVIK-" plus Config.ToString(), shows it, and disables the add
			// button when an identical entry is already listed. The remove button follows the list
			// selection.
			bool notListed = true;
			string text = "BRIVAVIK-" + Config.ToString();
			_BiezacaKonfiguracja.Text = text;
			foreach (string item in _ListaWyslijDo.Items)
			{
				if (item == text)
				{
					notListed = false;
					break;
				}
			}
			_DodajDoListy.Enabled = notListed;
			_UsunZListy.Enabled = _ListaWyslijDo.SelectedIndex >= 0;
		}
		#endregion

		#region Zmiana formy skali
		
		/// <summary>
		/// Name changes only affect the configuration label and the add button, so no preview is
		/// drawn.
		/// </summary>
		void _Nazwa_TextChanged(object sender, EventArgs e)
		{
			Config.Nazwa = _Nazwa.Text;
			Aktualizuj();
		}
		void _MetodaSkalowania_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The frame-size and screen-size methods are the only ones given a second dimension.
			if (_MetodaSkalowania.SelectedIndex != (int)MetodaSkalowania.RozmiarRamki &&
				_MetodaSkalowania.SelectedIndex != (int)MetodaSkalowania.RozmiarEkranu)
			{
				_Rozmiar2.Visible = false;
				_LabelRozmiaru2.Visible = false;
			}
			else
			{
				_Rozmiar2.Visible = true;
				_LabelRozmiaru2.Visible = true;
			}
			// The combo index is cast straight to the enum, so the item order filled in
			// StringsUpdate must match the MetodaSkalowania values.
			Config.MetodaSkalowania = (MetodaSkalowania)_MetodaSkalowania.SelectedIndex;
			Aktualizuj();
		}
		void _Rozmiar1_ValueChanged(object sender, EventArgs e)
		{
			Config.Rozmiar1 = (int)_Rozmiar1.Value;
			Aktualizuj();
		}
		void _Rozmiar2_ValueChanged(object sender, EventArgs e)
		{
			Config.Rozmiar2 = (int)_Rozmiar2.Value;
			Aktualizuj();
		}
		void _JakoscObrazu_SelectedIndexChanged(object sender, EventArgs e)
		{
			// After the quality mode is stored, the factor is copied back from Config into the
			// spinner. The spinner range is then set to 1–5000 for Limit and 0–100 for the other
			// modes.
			Config.JakoscObrazu = (JakoscObrazu)_JakoscObrazu.SelectedIndex;
			_WspolczynnikKompresji.Value = Config.WspolczynnikKompresji;
			if (Config.JakoscObrazu == VelteRix.JakoscObrazu.Limit)
			{
				_WspolczynnikKompresji.Minimum = 1;
				_WspolczynnikKompresji.Maximum = 5000;
			}
			else
			{
				_WspolczynnikKompresji.Minimum = 0;
				_WspolczynnikKompresji.Maximum = 100;
			}
			Aktualizuj();
		}
		void _WspolczynnikKompresji_ValueChanged(object sender, EventArgs e)
		{
			Config.WspolczynnikKompresji = (int)_WspolczynnikKompresji.Value;
			// Re-selects the quality combo from Config.JakoscObrazu after the factor is stored, so
			// the combo shows the mode Config holds.
			_JakoscObrazu.SelectedIndex = (int)Config.JakoscObrazu;
			Aktualizuj();
		}
		void _PominiecieMniejszychObrazow_CheckedChanged(object sender, EventArgs e)
		{
			Config.PominiecieMniejszychObrazow = _PominiecieMniejszychObrazow.Checked;
			Aktualizuj();
		}
		void _UwzglednieniePodkatalogow_CheckedChanged(object sender, EventArgs e)
		{
			Config.UwzglednieniePodkatalogow = _UwzglednieniePodkatalogow.Checked;
			Aktualizuj();
		}
		void _KopiowanieMetadanych_CheckedChanged(object sender, EventArgs e)
		{
			Config.KopiowanieMetadanych = _KopiowanieMetadanych.Checked;
			Aktualizuj();
		}
		void _OsobnyKatalogDocelowy_CheckedChanged(object sender, EventArgs e)
		{
			// The application-folder and keep-structure options apply only to a separate target
			// folder, so they are enabled together with it.
			_ZachowanieStruktur.Enabled = _OsobnyKatalogDocelowy.Checked;
			_KatalogAplikacji.Enabled = _OsobnyKatalogDocelowy.Checked;
			Config.OsobnyKatalogDocelowy = _OsobnyKatalogDocelowy.Checked;
			Aktualizuj();
		}
		void _KatalogAplikacji_CheckedChanged(object sender, EventArgs e)
		{
			// Config records this option as true only while the separate-folder box is also
			// checked.
			Config.ZapisWKataloguAplikacji = (_KatalogAplikacji.Checked && _OsobnyKatalogDocelowy.Checked);
			Aktualizuj();
		}
		void _ZachowanieStruktur_CheckedChanged(object sender, EventArgs e)
		{
			Config.ZachowanieStrukturyPodkatalogow = (_ZachowanieStruktur.Checked && _OsobnyKatalogDocelowy.Checked);
			Aktualizuj();
		}
		/// <summary>
		/// Sends keyboard edits through the value handler on each key release, so typed digits
		/// reach Config right away. The handler ignores its arguments, so passing null is fine.
		/// </summary>
		void _Rozmiar1_KeyUp(object sender, KeyEventArgs e)
		{
			_Rozmiar1_ValueChanged(sender, null);
		}
		void _Rozmiar2_KeyUp(object sender, KeyEventArgs e)
		{
			_Rozmiar2_ValueChanged(sender, null);
		}
		void _WspolczynnikKompresji_KeyUp(object sender, KeyEventArgs e)
		{
			_WspolczynnikKompresji_ValueChanged(sender, null);
		}
		void _WielkoscDaty_KeyUp(object sender, KeyEventArgs e)
		{
			_WielkoscDaty_ValueChanged(sender, null);
		}
		void _PrzezroczystoscDaty_KeyUp(object sender, KeyEventArgs e)
		{
			_PrzezroczystoscDaty_ValueChanged(sender, null);
		}
		void _SzerokoscRamki_KeyUp(object sender, KeyEventArgs e)
		{
			_SzerokoscRamki_ValueChanged(sender, null);
		}
		void _PrzezroczystoscRamki_KeyUp(object sender, KeyEventArgs e)
		{
			_PrzezroczystoscRamki_ValueChanged(sender, null);
		}
		#endregion
		
		#region Obsługa listy 'Wyślij do' - zwanej Opcje dodatkowe
		/// <summary>
		/// Copies SrcName to "&lt;folder&gt;\BRIVAVIK-&lt;config&gt;.exe", overwriting any file
		/// with that name, and stores the watermark for the new file through
		/// Program.ZapisZnakuWodnego. Any exception in these steps shows one error message.
		/// </summary>
		void _DodajDoListy_Click(object sender, EventArgs e)
		{
			string path, newFileName;
			try
			{
				path = Program.KatalogWyslijDo();
				newFileName = String.Format("{0}\\BRIVAVIK-{1}.exe", path, Config.ToString());
				
				File.Copy(SrcName, newFileName, true);
				Program.ZapisZnakuWodnego(newFileName, Config.ObrazZnakuWodnego);
				string s = "BRIVAVIK-" + Config.ToString();
				_ListaWyslijDo.Items.Add(s);
				Aktualizuj();
			}
			catch
			{
				MessageBox.Show(Language.GetText(32), Language.GetText(71), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The list is rebuilt from the folder whether or not the copy succeeded, so it always
			// matches the files on disk.
			_ListaWyslijDo.Items.Clear();
			string[] files = Directory.GetFiles(Program.KatalogWyslijDo());
			foreach (string file in files)
			{
				FileInfo fileInfo = new FileInfo(file);
				if (fileInfo.Name.StartsWith("BRIVAVIK-"))
				{
					string s = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
					_ListaWyslijDo.Items.Add(s);
				}
			}
		}
		/// <summary>
		/// Deletes "&lt;folder&gt;\&lt;selected entry&gt;.exe" if it exists and removes the entry.
		/// Without a selection nothing is deleted, but the list is still rebuilt from disk below.
		/// </summary>
		void _UsunZListy_Click(object sender, EventArgs e)
		{
			if (_ListaWyslijDo.SelectedIndex >= 0)
			{
				try
				{
					string path = Program.KatalogWyslijDo();
					string s = String.Format("{0}\\{1}.exe", path, _ListaWyslijDo.Items[_ListaWyslijDo.SelectedIndex]);
					if (File.Exists(s))
					{
						File.Delete(s);
					}
					_ListaWyslijDo.Items.RemoveAt(_ListaWyslijDo.SelectedIndex);
					Aktualizuj();
				}
				catch
				{
					MessageBox.Show(Language.GetText(32), Language.GetText(72), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			_ListaWyslijDo.Items.Clear();
			string[] files = Directory.GetFiles(Program.KatalogWyslijDo());
			foreach (string file in files)
			{
				FileInfo fileInfo = new FileInfo(file);
				if (fileInfo.Name.StartsWith("BRIVAVIK-"))
				{
					string s = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
					_ListaWyslijDo.Items.Add(s);
				}
			}
		}
		/// <summary>
		/// Keeps the remove button enabled only while an entry is selected.
		/// </summary>
		void _ListaWyslijDo_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			_UsunZListy.Enabled = _ListaWyslijDo.SelectedIndex >= 0;
		}
		#endregion
		
		#region Obsługa języków
		void _Jezyk_Click(object sender, EventArgs e)
		{
			// The button is a direct child of the form, so its Location is in form coordinates and
			// the menu opens just below it.
			_Jezyk.ContextMenuStrip.Show(this, new Point(_Jezyk.Location.X, _Jezyk.Location.Y + _Jezyk.Size.Height));
		}
		void StringsUpdate()
		{
			// Tooltips and combo items are cleared before refilling, so repeated language switches
			// do not duplicate entries.
			_ToolTip.RemoveAll();
			
			_MetodaSkalowania.Items.Clear();
			_JakoscObrazu.Items.Clear();
			
			_Jezyk.Text = Language.GetText(-1);
			_ToolTip.SetToolTip(_Jezyk, Language.GetText(0));
			_DataWykonania.Text = Language.GetText(1);
			_ToolTip.SetToolTip(_DodajDoListy, Language.GetText(2));
			// Six quality texts in the order the JakoscObrazu enum is indexed; the selection is
			// restored from Config further down.
			_JakoscObrazu.Items.Add(Language.GetText(3));
			_JakoscObrazu.Items.Add(Language.GetText(4));
			_JakoscObrazu.Items.Add(Language.GetText(5));
			_JakoscObrazu.Items.Add(Language.GetText(6));
			_JakoscObrazu.Items.Add(Language.GetText(7));
			_JakoscObrazu.Items.Add(Language.GetText(8));
			_KatalogAplikacji.Text = Language.GetText(9);
			_KopiowanieMetadanych.Text = Language.GetText(10);
			_Kopiuj.Text = Language.GetText(11);
			_LabelRozmiaru1.Text = Language.GetText(12);
			// Scaling method texts in enum order; the sixth entry comes from text 73.
			_MetodaSkalowania.Items.Add(Language.GetText(13));
			_MetodaSkalowania.Items.Add(Language.GetText(14));
			_MetodaSkalowania.Items.Add(Language.GetText(15));
			_MetodaSkalowania.Items.Add(Language.GetText(16));
			_MetodaSkalowania.Items.Add(Language.GetText(17));
			_MetodaSkalowania.Items.Add(Language.GetText(73));
			_OsobnyKatalogDocelowy.Text = Language.GetText(18);
			_PominiecieMniejszychObrazow.Text = Language.GetText(19);
			_Ramka.Text = Language.GetText(20);
			_ToolTip.SetToolTip(_UsunZListy, Language.GetText(21));
			_UwzglednieniePodkatalogow.Text = Language.GetText(22);
			_ZachowanieStruktur.Text = Language.GetText(23);
			_Zapisz.Text = Language.GetText(24);
			_ZnakWodny.Text = Language.GetText(25);
			_Anuluj.Text = Language.GetText(26);
			_Informacje.Text = Language.GetText(27);
			groupBox1.Text = Language.GetText(28);
			groupBox2.Text = Language.GetText(29);
			groupBox3.Text = Language.GetText(30);
			groupBox4.Text = Language.GetText(31);
			groupBox5.Text = Language.GetText(32);
			label1.Text = Language.GetText(33);
			label2.Text = Language.GetText(34);
			label3.Text = Language.GetText(35);
			label4.Text = Language.GetText(36);
			label5.Text = Language.GetText(37);
			label6.Text = Language.GetText(38);
			label7.Text = Language.GetText(39);
			label8.Text = Language.GetText(40);
			label9.Text = Language.GetText(41);
			
			_ToolTip.SetToolTip(_WczytajZnak, Language.GetText(68));
			_ToolTip.SetToolTip(_ZapiszZnak, Language.GetText(69));
			_ToolTip.SetToolTip(_UsunZnak, Language.GetText(70));
			
			// Clearing the combos lost their selection, so it is restored from Config.
			_MetodaSkalowania.SelectedIndex = (int)Config.MetodaSkalowania;
			_JakoscObrazu.SelectedIndex = (int)Config.JakoscObrazu;
			// Checks the menu item whose Tag equals the active language name; the click handlers
			// rely on this to ignore reselecting the current language.
			foreach (ToolStripMenuItem item in _MenuJezyka.Items)
			{
				if ((string)item.Tag == Language.Name)
				{
					item.Checked = true;
					break;
				}
			}
		}
		void _JezykAngielski_Click(object sender, EventArgs e)
		{
			// A click on the already active language does nothing. Otherwise all items are
			// unchecked and StringsUpdate checks the new one.
			if (_JezykAngielski.Checked)
			{
				return;
			}
			foreach (ToolStripMenuItem item in _MenuJezyka.Items)
			{
				item.Checked = false;
			}
			Language.SelectLanguage("en");
			StringsUpdate();
		}
		void _JezykPolski_Click(object sender, EventArgs e)
		{
			if (_JezykPolski.Checked)
			{
				return;
			}
			foreach (ToolStripMenuItem item in _MenuJezyka.Items)
			{
				item.Checked = false;
			}
			Language.SelectLanguage("pl");
			StringsUpdate();
		}
		#endregion

		#region Obsługa znaku wodnego
		/// <summary>
		/// Loads the chosen file as a Bitmap into Config.ObrazZnakuWodnego. An unreadable file
		/// shows an error and leaves the previous image in place. Cancelling the dialog changes
		/// nothing.
		/// </summary>
		void _WczytajZnak_Click(object sender, EventArgs e)
		{
			_OpenFileDialog.Title = Language.GetText(62);
			if (_OpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Config.ObrazZnakuWodnego = new Bitmap(_OpenFileDialog.FileName);
					// If the box is already checked, only the preview is redrawn. Otherwise
					// checking it runs _ZnakWodny_CheckedChanged, which redraws.
					if (_ZnakWodny.Checked)
					{
						_Obraz.Image = ImageEx.GetImage(_Image, Config.ToBase(), _Data);
					}
					else
					{
						_ZnakWodny.Checked = true;
					}
				}
				catch
				{
					MessageBox.Show(Language.GetText(62), Language.GetText(63), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Refreshed after both success and failure so the buttons match whether an image
				// is now held.
				_ZapiszZnak.Enabled = Config.ObrazZnakuWodnego != null;
				_UsunZnak.Enabled = Config.ObrazZnakuWodnego != null;
			}
		}
		/// <summary>
		/// Writes the current watermark bitmap in PNG format to the chosen path; write errors are
		/// reported in a message box.
		/// </summary>
		void _ZapiszZnak_Click(object sender, EventArgs e)
		{
			_SaveFileDialog.Title = Language.GetText(64);
			if (_SaveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Config.ObrazZnakuWodnego.Save(_SaveFileDialog.FileName, ImageFormat.Png);
				}
				catch
				{
					MessageBox.Show(Language.GetText(64), Language.GetText(65), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		void _UsunZnak_Click(object sender, EventArgs e)
		{
			// Drops the watermark image, so turning the watermark on again will ask for a file
			// first.
			Config.ObrazZnakuWodnego = null;
			_ZapiszZnak.Enabled = false;
			_UsunZnak.Enabled = false;
			// Unchecking goes through _ZnakWodny_CheckedChanged, which disables the panel and
			// redraws. Nothing happens there if the box was already clear.
			_ZnakWodny.Checked = false;
		}
		#endregion
		#endregion
	}
}
