namespace VelteRix
{
    /// <summary>
    /// Sposób określania rozmiaru obrazu wynikowego.
    /// </summary>
    public enum MetodaSkalowania
    {
        /// <summary>
        /// Na podstawie wskazanego rozmiaru dłuższej krawędzi.
        /// </summary>
        DluzszaKrawedz = 0,
        
        /// <summary>
        /// Na podstawie wskazanego rozmiaru krótszej krawędzi.
        /// </summary>
        KrotszaKrawedz = 1,
        
        /// <summary>
        /// Na podstawie wskazanej szerokości.
        /// </summary>
        Szerokosc = 2,
        
        /// <summary>
        /// Na podstawie wskazanej wysokości.
        /// </summary>
        Wysokosc = 3,
        
        /// <summary>
        /// Obraz o wskazanym rozmiarze, otoczony ramką.
        /// </summary>
        RozmiarRamki = 4,


        /// <summary>
        /// Obraz dopasowany do rozmiaru ekranu.
        /// </summary>
        RozmiarEkranu
    }
}
