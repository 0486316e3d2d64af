/*
 * Declares the function kinds as implicitly numbered short constants, from NONE at 0 through TMUTS
 * at 38 to ChartVariable at 43.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Study;
using Sytaria.Utils;
/* USES END */

namespace Sytaria.Functions
{
    public enum EFunctionType : short
    {
        NONE = 0,
        INPUT,
        /// <summary>
        /// Value 2. The data entry save picks the .csv extension and buffer mode 1 when the first
        /// input step uses this type.
        /// </summary>
        INPUTCSV,
        IMPORT,
        RECOD,
        ARITHM,
        LOGIC,
        NBRESP,
        NBVAL,
        SUMVAL,
        DICHO1,
        DICHO2,
        GETLEV,
        NBLEV,
        SUMLEV,
        CONST,
        TABLE,
        CONCAT,
        MIN,
        MAX,
        CHAIN,
        SUBSTR,
        RANK,
        RANKNF,
        CONV,
        CURDATE,
        CURTIME,
        YEAR,
        MONTH,
        QUARTER,
        DAYWEEK,
        DAYYEAR,
        WEEK,
        DIFFTIME,
        ADDTIME,
        POSSTR,
        IMPORTCSV,
        PROCEDURE,
        /// <summary>
        /// Because the values are sequential, inserting a member anywhere before the end renumbers
        /// every member after it.
        /// </summary>
        TMUTS,
        // Switched off by CotabReader; no function of these types is built here.
        Cot,
        Summary,
        Slice,
        ChartCrosstab,
        ChartVariable
    }
}
