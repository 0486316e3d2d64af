using System;
using System.Collections.Generic;
using System.IO;
using Sytaria.SDBGraphics;

namespace SyneTia.Core
{
	/// <summary>
	/// Formateur des données pour les tableaux de sortie.
	/// </summary>
	public abstract class SDBTableExportFormatter
	{
		protected TextWriter _writer;
		/// <summary>
		/// With this constructor _writer stays null, so a subclass that writes must set it itself.
		/// </summary>
		public SDBTableExportFormatter()
		{
		}
		public SDBTableExportFormatter(TextWriter writer)
		{
			_writer = writer;
		}

		/// <summary>
		/// Indique au formateur les styles de bordures couramment utilisés
		/// </summary>
		/// <param name="vExternal">Trait vertical externe</param>
		/// <param name="vInternal">Trait vertical interne</param>
		/// <param name="hExternal">Trait horizontal externe</param>
		/// <param name="hInternal">Trait horizontal interne</param>
		public abstract void RegisterBorderStyles(SDBLineData vExternal, SDBLineData vInternal, SDBLineData hExternal, SDBLineData hInternal);

		/// <summary>
		/// Initialise un nouveau document
		/// </summary>
		public abstract void NewDocument();

		/// <summary>
		/// Initialise une nouvelle table des matières
		/// </summary>
		/// <param name="index">index à représenter</param>
		public abstract void WriteIndex(SDBDocumentIndex index);

		/// <summary>
		/// Initialise une nouvelle feuille de sortie avec un en-tête
		/// </summary>
		/// <param name="studyTitle">Titre de l'étude</param>
		/// <param name="folderTitle">Titre du dossier</param>
		/// <param name="requestTitle">Titre de la requête</param>
		/// <param name="weighting">Coefficient de pondération appliqué</param>
		/// <param name="weightingTitle">Titre du coefficient de pondération appliqué</param>
		/// <param name="universe">Titre de l'univers</param>
		/// <param name="page">Titre de la feuille de sortie</param>
		/// <param name="vPage">Découpages verticaux appliqués à la feuille de sortie</param>
		/// <param name="hPage">Découpages horizontaux appliqués à la feuille de sortie</param>
		public abstract void NewPage(string studyTitle, string folderTitle,
			string requestTitle, string weighting, string weightingTitle,
			string universe, string page, string vPage, string hPage);

		/// <summary>
		/// Démarre l'en-tête d'une page
		/// </summary>
		/// <param name="height">Hauteur de l'en-tête</param>
		/// <param name="color">couleur de fond de l'en-tête</param>
		/// <param name="separator">Trait de séparation entre l'en-tête et le corps de la feuille</param>
		public abstract void NewPageHeader(int height, SDBColorData color, SDBLineData separator);

		/// <summary>
		/// Crée un nouvel éléments (champ) dans l'en-tête de la page.
		/// </summary>
		/// <param name="field">Elémnent à ajouter</param>
		public abstract void NewField(SDBFormatterObject field);

		/// <summary>
		/// Termine la description de l'en-tête.
		/// </summary>
		/// <param name="spaceAfter">Espace après l'en-tête</param>
		public abstract void EndPageHeader(int spaceAfter);

		/// <summary>
		/// Crée un nouveau tableau.
		/// </summary>
		/// <param name="uWidth">Largeur d'une unité</param>
		public abstract void NewTable(string uWidth);
		/// <summary>
		/// Crée un nouveau tableau.
		/// </summary>
		/// <param name="nbcols">nombre de colonnes</param>
		/// <param name="nbhcols">nombre de colonnes d'entêtes cumulées</param>
		/// <param name="colspans">tableau des écarts entre les numéros de colonnes</param>
		/// <param name="cellpadding">Marges intérieures</param>
		/// <param name="cellspacing">Espace entre les cellules</param>
		/// <param name="width">Largeur totale du tableau</param>
		/// <param name="uWidth">Largeur d'une unité (virgule)</param>
		/// <param name="hWidth">Largeur du bloc pour l'entête</param>
		/// <param name="indent">Retrait du corps du tableau par rapport à l'en-tête (table)</param>
		/// <param name="marginLeft">Marge gauche avant le tableau (table)</param>
		/// <param name="marginRight">Marge droite avant le tableau (table)</param>
		/// <param name="marginTop">Marge haute avant le tableau (table)</param>
		/// <param name="marginBottom">Marge basse avant le tableau (table)</param>
		/// <param name="centerH">Tableau centré horizontalement (table)</param>
		/// <param name="centerV">Tableau centré verticalement (table)</param>
		public abstract void NewTable(int nbcols, int nbhcols, IList<int> colspans, 
			string cellpadding, string cellspacing, string width, string uWidth, string hWidth, 
			string indent, int marginLeft, int marginRight, int marginTop, int marginBottom, bool centerH, bool centerV);

		/// <summary>
		/// Crée une nouvelle ligne
		/// </summary>
		/// <param name="height">Hauteur de la ligne</param>
		public abstract void NewRow(string height);

		/// <summary>
		/// Saute des cellules vides
		/// </summary>
		/// <param name="colspan">nombre de cellules</param>
		public abstract void SpanCols(int colspan);

		/// <summary>
		/// Saute des cellules vides
		/// </summary>
		/// <param name="colspan">nombre de cellules</param>
		/// <param name="style">Styles des cellules</param>
		public abstract void SpanCols(int colspan, SDBTableCellStyle style);

		/// <summary>
		/// Saute des cellules vides
		/// </summary>
		/// <param name="colspan">nombre de cellules</param>
		/// <param name="width">Largeur</param>
		/// <param name="style">Styles des cellules</param>
		public abstract void SpanCols(int colspan, string width, SDBTableCellStyle style);

		/// <summary>
		/// Saute des cellules vides
		/// </summary>
		/// <param name="colspan">nombre de cellules</param>
		/// <param name="width">Largeur</param>
		/// <param name="height">Hauteur</param>
		/// <param name="style">Styles des cellules</param>
		public abstract void SpanCols(int colspan, string width, string height, SDBTableCellStyle style);

		/// <summary>
		/// Ouvre une nouvelle cellule
		/// </summary>
		/// <param name="width">Largeur de la cellule</param>
		/// <param name="style">Style du texte</param>
		/// <param name="font">Police de caractère</param>
		public abstract void OpenCell(string width, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Ferme la cellule courante
		/// </summary>
		public abstract void CloseCell();


		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		public virtual void NewCell(string s, int colspan, int rowspan, string height, SDBTableCellStyle style, SDBFontData font)
		{
			NewCell(s, colspan, height, style, font);
		}
		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		public abstract void NewCell(string s);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		/// <param name="colspan">Nb de colonnes occupées</param>
		public abstract void NewCell(string s, int colspan);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="value">Valeur à formater</param>
		/// <param name="format">Format de la valeur</param>
		/// <param name="style">Style du texte</param>
		/// <param name="font">Police de caractère</param>
		public abstract void NewCell(double value, string format, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="value">Valeur à formater</param>
		/// <param name="format">Format de la valeur</param>
		/// <param name="colspan">Nb de colonnes occupées</param>
		/// <param name="style">Style du texte</param>
		/// <param name="font">Police de caractère</param>
		public abstract void NewCell(double value, string format, int colspan, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		/// <param name="style">Style des cellules</param>
		/// <param name="font">Police des cellules</param>
		public abstract void NewCell(string s, SDBTableCellStyle style, SDBFontData font);
		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		/// <param name="width">Largeur</param>
		/// <param name="style">Style des cellules</param>
		/// <param name="font">Police des cellules</param>
		public abstract void NewCell(string s, string width, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		/// <param name="colspan">Nb de colonnes occupées</param>
		/// <param name="style">Style des cellules</param>
		/// <param name="font">Police des cellules</param>
		public abstract void NewCell(string s, int colspan, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Crée une nouvelle cellule
		/// </summary>
		/// <param name="s">Texte de la cellule</param>
		/// <param name="colspan">Nb de colonnes occupées</param>
		/// <param name="height">Hauteur</param>
		/// <param name="style">Style des cellules</param>
		/// <param name="font">Police des cellules</param>
		public abstract void NewCell(string s, int colspan, string height, SDBTableCellStyle style, SDBFontData font);

		/// <summary>
		/// Crée une nouvelle cellule vide
		/// </summary>
		public abstract void NewEmptyCell();

		/// <summary>
		/// Crée une nouvelle cellule vide
		/// </summary>
		/// <param name="style">Style des cellules</param>
		public abstract void NewEmptyCell(SDBTableCellStyle style);

		/// <summary>
		/// Crée une nouvelle cellule vide
		/// </summary>
		/// <param name="width">"Largeur</param>
		/// <param name="style">Style des cellules</param>
		public abstract void NewEmptyCell(string width, SDBTableCellStyle style);

		/// <summary>
		/// Crée une nouvelle cellule vide
		/// </summary>
		/// <param name="colspan">Nb de colonnes occupées</param>
		public abstract void NewEmptyCell(int colspan);

		/// <summary>
		/// Crée une nouvelle cellule vide
		/// </summary>
		/// <param name="colspan">Nb de colonnes occupées</param>
		/// <param name="style">Style des cellules</param>
		public abstract void NewEmptyCell(int colspan, SDBTableCellStyle style);

		/// <summary>
		/// Termine une ligne
		/// </summary>
		public abstract void EndRow();

		/// <summary>
		/// Termine un tableau.
		/// </summary>
		public abstract void EndTable();

		/// <summary>
		/// Démarre le pied de la page.
		/// </summary>
		/// <param name="height">Hauteur du pied de page</param>
		/// <param name="spaceBefore">Espace avant le pied de page</param>
		/// <param name="color">Couleur de fond du pied de page</param>
		/// <param name="separator">Description du trait séparateur</param>
		public abstract void NewPageFooter(int height, int spaceBefore, SDBColorData color, SDBLineData separator);

		/// <summary>
		/// Termine le pied de la page.
		/// </summary>
		public abstract void EndPageFooter();

		/// <summary>
		/// Termine la feuille courante
		/// </summary>
		public abstract void EndPage();

		/// <summary>
		/// Termine le document en cours
		/// </summary>
		public abstract void EndDocument();

		/// <summary>
		/// Optional hooks around the header rows of a table. By default they do nothing.
		/// </summary>
		public virtual void StartTableHeader()
		{
		}
		public virtual void EndTableHeader()
		{
		}
		/// <summary>
		/// NaN means the format has no fixed page size.
		/// </summary>
		public virtual double PageWidthInInch
		{
			get { return Double.NaN; }
		}
		public virtual double PageHeightInInch
		{
			get { return Double.NaN; }
		}
		/// <summary>
		/// Formats that cannot render page headers or footers override these to return false.
		/// </summary>
		public virtual bool SupportsHeader
		{
			get { return true; }
		}
		public virtual bool SupportsFooter
		{
			get { return true; }
		}
		/// <summary>
		/// False by default, so the rowspan passed to NewCell is ignored unless a subclass
		/// overrides this.
		/// </summary>
		public virtual bool SupportsRowSpan
		{
			get { return false; }
		}
	}
}
