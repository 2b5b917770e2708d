/*
 * Holds a large set of counters, floating-point levels and measures, flags and strings as mutable
 * instance state. Thirty parameterless Step methods each read and rewrite parts of that state in
 * place. Steps take no input and return nothing and share results only through the fields, so each
 * step's result depends on which steps ran before it and in what order. Several public properties
 * read and write the same field as another name, so a write through one is seen through the other.
 * Integer divisions throw when their divisor is zero, while float and double divisions yield
 * infinity or NaN instead.
 */
using System;
internal class FillerState
{
public int TotalA
{
get;
set;
}
public int TotalB
{
get;
set;
}
public int TotalC
{
get;
set;
}
public int TotalD
{
get;
set;
}
public int TotalE
{
get;
set;
}
bool alphaFlag;
public double MeasureA;
public float LevelA;
/// <summary>
/// Reads and writes PrimaryFlag directly, so PrimaryFlagProxy and PrimaryFlag are one value.
/// </summary>
public bool PrimaryFlagProxy
{
get
{
return PrimaryFlag;
}
set
{
PrimaryFlag=value;
}
}
bool betaFlag;
int countA;
public int TotalF
{
get;
set;
}
public int TotalG
{
get;
set;
}
public int TotalH
{
get;
set;
}
public int TotalI
{
get;
set;
}
bool gammaFlag;
double measureB;
string textA;
string textB;
/// <summary>
/// Backed by secondaryFlag; steps mix both names, and a write through either changes the same bool.
/// </summary>
public bool SecondaryFlag
{
get
{
return secondaryFlag;
}
set
{
secondaryFlag=value;
}
}
public int TotalJ
{
get;
set;
}
public int TotalK
{
get;
set;
}
public int TotalL
{
get;
set;
}
public int TotalM
{
get;
set;
}
public int TotalN
{
get;
set;
}
public int TotalO
{
get;
set;
}
public int TotalP
{
get;
set;
}
public float LevelB;
public double MeasureC;
public float LevelC;
/// <summary>
/// LevelEProxy and LevelEAlias both wrap the public LevelE field, so all three names share one
/// float.
/// </summary>
public float LevelEProxy
{
get
{
return LevelE;
}
set
{
LevelE=value;
}
}
bool epsilonFlag;
int countD;
public bool PrimaryFlag;
int countB;
public int TotalQ
{
get;
set;
}
public int CountC;
string textC;
bool secondaryFlag;
/// <summary>
/// Wraps LevelA; assigning LevelAProxy and then LevelA in one step leaves only the later value.
/// </summary>
public float LevelAProxy
{
get
{
return LevelA;
}
set
{
LevelA=value;
}
}
public int TotalR
{
get;
set;
}
/// <summary>
/// Backed by measureF; Step02 writes measureF=1855 then MeasureF=9508, leaving 9508 in the shared
/// field.
/// </summary>
public double MeasureF
{
get
{
return measureF;
}
set
{
measureF=value;
}
}
string textD;
public int TotalS
{
get;
set;
}
public int TotalT
{
get;
set;
}
public int TotalU
{
get;
set;
}
public int TotalV
{
get;
set;
}
public float LevelEAlias
{
get
{
return LevelE;
}
set
{
LevelE=value;
}
}
public int TotalW
{
get;
set;
}
public int TotalX
{
get;
set;
}
float levelD;
bool zetaFlag;
public float LevelE;
float levelF;
string textE;
public string TextF;
double measureF;
float levelG;
public void Step01 ()
{
// Runs countA times, bumping TotalN and adding each new TotalN to TotalS: from TotalN 0 with
// countA 3, TotalS grows by 1+2+3=6. With the 81504 that Step15 stores in countA, the sum from
// zero is 3,321,491,760, beyond int.MaxValue.
for (int a = 0; a < countA; a++)
{
TotalN += 1;
TotalS += TotalN;
}

LevelAProxy=LevelA + LevelEProxy;
// Net effect: secondaryFlag becomes gammaFlag && !secondaryFlag, so a true flag is always cleared
// and a false one is set only when gammaFlag holds.
if(gammaFlag || secondaryFlag)
{
secondaryFlag=!secondaryFlag;
}
LevelEProxy=levelD * LevelEProxy;
// textE is the format string and textB argument {0}; a null textE throws ArgumentNullException,
// and a placeholder above {0} throws FormatException.
textB=String.Format(textE,textB);
PrimaryFlag=secondaryFlag || SecondaryFlag;
measureF=MeasureA - MeasureC;
TotalH=TotalG - TotalE;
// LevelE settles at 1845 and LevelA at 6585; these are the values later steps read.
LevelEProxy=7480f;
LevelEProxy=1845f;
LevelA=6585f;
gammaFlag=PrimaryFlagProxy || PrimaryFlagProxy;
}
public double MeasureD;
double measureE;
public void Step02 ()
{
// A zero measureE gives infinity or NaN rather than throwing.
MeasureC=measureB / measureE;
TotalD=TotalW + TotalH;
TotalN=TotalE + countB;
measureF=1855d;
MeasureF=9508d;
measureB=1164d;
LevelC=LevelAProxy;
levelG=LevelAProxy;
countD=65079;
TotalD=16852;
TotalQ=26401;
TotalV=TotalH + TotalA;
// Subtracting the finite 1164 from itself gives 0, so if Step03 runs next its MeasureD / MeasureC
// yields infinity or NaN.
MeasureC=measureB - measureB;
// The body never changes TotalE, so the pass count is fixed; zero or negative TotalE runs no
// passes.
for (int a = 0; a < TotalE; a++)
{
TotalW += 1;
TotalX += TotalW;
}

if(secondaryFlag && epsilonFlag)
{
secondaryFlag=!secondaryFlag;
}
}
public void Step03 ()
{
MeasureF=MeasureD / MeasureC;
// Runs before TotalK is set to 34351 below, so it uses the TotalK left by earlier steps and throws
// DivideByZeroException if that is zero.
TotalH=TotalQ / TotalK;
TotalS=60709;
TotalM=19703;
TotalK=34351;
TextF=textE;
textD=textE;
MeasureD=6023d;
MeasureF=1661d;
measureE=1935d;
textB=textE;
textC=textE;
// measureE was just set to 1935, so this stores 1.0 in the field behind MeasureF, replacing the
// 1661 written above.
measureF=measureE / measureE;
LevelA=848f;
LevelAProxy=9382f;
LevelA=7893f;
LevelEAlias=levelG / LevelEAlias;
levelF+=LevelB;
}
public void Step04 ()
{
// Both operands are the same flag, so alphaFlag always ends false; the SecondaryFlag check below
// does the same to SecondaryFlag.
if(alphaFlag || alphaFlag)
{
alphaFlag=!alphaFlag;
}
PrimaryFlag=SecondaryFlag && gammaFlag;
TextF=String.Format(TextF,TextF);
measureF=measureB + MeasureC;
SecondaryFlag=betaFlag || alphaFlag;
LevelAProxy=LevelEAlias + levelG;
TotalE=13178;
TotalA=65561;
TotalR=77567;
// When epsilonFlag holds, betaFlag becomes true because alphaFlag is false by now; a true zetaFlag
// later replaces it with !PrimaryFlag.
if(epsilonFlag)
{
betaFlag=!alphaFlag;
}
if(SecondaryFlag || SecondaryFlag)
{
SecondaryFlag=!SecondaryFlag;
}
if(zetaFlag)
{
betaFlag=!PrimaryFlag;
}
}
public void Step05 ()
{
MeasureC=MeasureD + measureF;
LevelB=levelF;
LevelEAlias=levelF;
PrimaryFlagProxy=PrimaryFlagProxy || epsilonFlag;
TotalF=TotalC;
TotalA=TotalC;
textE=TextF + textA;
// zetaFlag becomes secondaryFlag && !zetaFlag, and the next check clears it again when
// PrimaryFlagProxy is true.
if(secondaryFlag || zetaFlag)
{
zetaFlag=!zetaFlag;
}
if(zetaFlag && PrimaryFlagProxy)
{
zetaFlag=!zetaFlag;
}
TotalV=TotalX * TotalR;
MeasureD=5896d;
MeasureD=6006d;
MeasureC=2301d;
// Both conditions read the same field, so secondaryFlag always ends false.
if(secondaryFlag || SecondaryFlag)
{
SecondaryFlag=!SecondaryFlag;
}
}
public void Step06 ()
{
LevelC=LevelEAlias * levelG;
textB=textD;
textE=textD;
// n copies TotalP before the loop because the body grows TotalP. With TotalP 2 and TotalE 0,
// TotalE goes 1 then 2 and TotalP becomes 5.
for (int a = 0, n = TotalP; a < n; a++)
{
TotalE += 1;
TotalP += TotalE;
}

textE=textD + textE;
measureE=measureE;
MeasureA=measureE;
MeasureD=measureE / measureF;
TotalJ=TotalF + TotalP;
textE=textC + textD;
if(zetaFlag || alphaFlag)
{
alphaFlag=!alphaFlag;
}
MeasureC=8454d;
measureF=5d;
MeasureD=6946d;
}
public void Step07 ()
{
// PrimaryFlag and PrimaryFlagProxy are one value, so this always leaves PrimaryFlag false.
if(PrimaryFlag || PrimaryFlagProxy)
{
PrimaryFlagProxy=!PrimaryFlagProxy;
}
measureE=6567d;
MeasureC=1216d;
measureF=3067d;
secondaryFlag=PrimaryFlag || zetaFlag;
measureE-=MeasureD;
textB=TextF;
textE=TextF;
// Throws DivideByZeroException if TotalO is zero.
TotalI=TotalM / TotalO;
LevelEProxy=LevelC;
LevelC=LevelC;
TextF=TextF;
textE=TextF;
// Replaces the value computed from PrimaryFlag || zetaFlag above; secondaryFlag ends equal to
// betaFlag.
secondaryFlag=betaFlag && betaFlag;
textC=textA;
textC=textA;
}
public void Step08 ()
{
measureE=MeasureD + measureF;
betaFlag=PrimaryFlag || secondaryFlag;
LevelA=2782f;
levelG=886f;
LevelC=3729f;
if(SecondaryFlag && alphaFlag)
{
PrimaryFlag=!PrimaryFlag;
}
TextF=textD;
textB=textD;
TotalC=TotalW - TotalK;
TotalR=TotalB + TotalB;
levelF+=levelG;
// MeasureC comes from earlier steps; zero gives infinity or NaN.
MeasureA=measureE / MeasureC;
if(SecondaryFlag)
{
secondaryFlag=!zetaFlag;
}
}
public void Step09 ()
{
measureF=MeasureC - MeasureA;
levelG=LevelAProxy - LevelC;
measureE=MeasureA;
measureF=MeasureA;
if(PrimaryFlagProxy && alphaFlag)
{
secondaryFlag =! secondaryFlag;
}
// LevelEProxy and LevelE are the same float, so LevelB becomes 1 unless LevelE is zero, infinite
// or NaN, which gives NaN.
LevelB=LevelEProxy / LevelE;
TotalI=TotalL + TotalD;
if(PrimaryFlagProxy)
{
PrimaryFlag=!SecondaryFlag;
}
// Zero for a finite MeasureA, NaN if MeasureA is infinite or NaN.
measureF=MeasureA - MeasureA;
textA=textE + textB;
LevelE=LevelAProxy + levelG;
}
public void Step10 ()
{
MeasureF /= measureE;
LevelE=LevelA + LevelE;
TotalR=TotalF - TotalC;
measureE=measureF * measureE;
measureE=MeasureF * MeasureC;
TextF=textD + textE;
LevelEAlias=LevelA + LevelEAlias;
TotalL=TotalB * TotalR;
// LevelE passes through 3251 and 4782 and settles at 8364.
LevelEProxy=3251f;
LevelEProxy=4782f;
LevelE=8364f;
// epsilonFlag changes only when secondaryFlag is true, becoming the opposite of zetaFlag.
if(secondaryFlag)
{
epsilonFlag=!zetaFlag;
}
}
public void Step11 ()
{
// Uses LevelA from before this step; a zero LevelA gives infinity or NaN.
levelG /= LevelA;
textB=TextF + textE;
LevelAProxy=LevelB * LevelAProxy;
LevelC=LevelAProxy - levelG;
MeasureA=measureE * measureF;
MeasureD=313d;
MeasureA=7608d;
MeasureC=8032d;
MeasureD=MeasureC;
MeasureA=MeasureC;
MeasureD=4877d;
MeasureD=9576d;
MeasureF=1605d;
// countA is the loop count in Step01 and Step29, and Step13 and Step21 copy countD into TotalI,
// CountC, TotalG and TotalN.
countD=TotalH * TotalE;
countA=TotalG - CountC;
}
public void Step12 ()
{
measureF=measureB;
MeasureF=measureB;
secondaryFlag=PrimaryFlag || PrimaryFlag;
LevelAProxy/=LevelB;
for (int a = 0; a < TotalT; a++)
{
TotalS += 1;
TotalN += TotalS;
}

// After this check, a true betaFlag is always cleared and a false one is set when secondaryFlag is
// true.
if(alphaFlag && betaFlag)
{
secondaryFlag=!secondaryFlag;
}
if(secondaryFlag || betaFlag)
{
betaFlag=!betaFlag;
}
LevelA=LevelEAlias + LevelA;
levelG=LevelB;
LevelEProxy=LevelB;
measureE=MeasureF * measureB;
LevelC=LevelAProxy;
levelG=LevelAProxy;
}
public void Step13 ()
{
measureF=MeasureD / measureE;
LevelEProxy=LevelB * LevelEProxy;
// Divides by the CountC left by earlier steps before the countD copy below replaces it; a zero
// CountC throws DivideByZeroException.
CountC=TotalK / CountC;
secondaryFlag=secondaryFlag && SecondaryFlag;
TotalI=countD;
CountC=countD;
textC=textD + textA;
levelD=LevelE - levelF;
if(secondaryFlag && zetaFlag)
{
alphaFlag=!alphaFlag;
}
textC=textE;
textE=textE;
// textA is the format and TextF argument {0}; a null textA throws ArgumentNullException.
textC=String.Format(textA,TextF);
}
public void Step14 ()
{
SecondaryFlag=PrimaryFlagProxy || epsilonFlag;
TextF=String.Format(textE,textE);
TotalN=TotalP;
TotalL=TotalP;
measureE=MeasureF + MeasureF;
levelF=LevelA * levelF;
MeasureC=4591d;
MeasureD=8628d;
measureE=9834d;
MeasureC=MeasureA;
measureF=MeasureA;
// SecondaryFlag was just set from PrimaryFlagProxy || epsilonFlag; it flips when zetaFlag is also
// true, and the last line keeps it only if epsilonFlag holds.
if(zetaFlag && secondaryFlag)
{
SecondaryFlag=!SecondaryFlag;
}
LevelB=LevelEProxy * LevelAProxy;
secondaryFlag=epsilonFlag && SecondaryFlag;
}
public void Step15 ()
{
if(PrimaryFlagProxy && PrimaryFlagProxy)
{
PrimaryFlagProxy=!PrimaryFlagProxy;
}
PrimaryFlag=gammaFlag && SecondaryFlag;
// These values bound other steps' loops: TotalE ends at 26655 for Step02, countA at 81504 for
// Step01 and Step29, and TotalP at 87607 for Step06.
TotalE=89814;
countB=21668;
countA=81504;
TotalI=TotalA;
TotalW=TotalA;
TotalP=TotalC * TotalX;
MeasureD=3759d;
MeasureD=3035d;
MeasureA=5546d;
LevelAProxy=LevelEAlias;
LevelA=LevelEAlias;
MeasureC=7184d;
MeasureA=1808d;
MeasureA=6455d;
TotalL=countA + TotalM;
TotalO=37613;
TotalE=26655;
TotalP=87607;
}
public void Step16 ()
{
MeasureD *= measureF;
if(gammaFlag)
{
gammaFlag=!betaFlag;
}
// MeasureA comes from earlier steps; zero gives infinity or NaN.
measureB=measureF / MeasureA;
textB= textA;
TextF=textA;
MeasureC=measureE;
measureE=measureE;
MeasureC=8811d;
MeasureA=2813d;
MeasureF=8196d;
// epsilonFlag flips only when betaFlag and secondaryFlag are both true.
if(betaFlag && secondaryFlag)
{
epsilonFlag=!epsilonFlag;
}
LevelEAlias+=LevelE;
levelG=LevelAProxy + LevelEAlias;
TextF=String.Format(TextF,TextF);
}
public void Step17 ()
{
// LevelA becomes LevelE / LevelA, then is replaced by LevelB / 2169 a few lines on.
LevelAProxy=LevelEAlias / LevelAProxy;
MeasureA=MeasureC - MeasureC;
textA=String.Format(textB,textD);
levelG=2169f;
LevelEAlias=5171f;
LevelEProxy=1175f;
LevelAProxy=LevelB / levelG;
if(PrimaryFlag || betaFlag)
{
betaFlag=!betaFlag;
}
LevelE=LevelC;
LevelB=LevelC;
textB=textA + textE;
TotalJ=TotalW * TotalM;
MeasureC=8743d;
MeasureC=5558d;
MeasureF=968d;
}
public void Step18 ()
{
// If SecondaryFlag is true, gammaFlag flips twice and is unchanged; otherwise it ends false. The
// check after them leaves secondaryFlag false, so PrimaryFlag becomes false and zetaFlag copies
// gammaFlag.
if(SecondaryFlag || gammaFlag)
{
gammaFlag=!gammaFlag;
}
levelG=LevelA / LevelE;
textB=textE;
textA=textE;
// Throws DivideByZeroException if TotalU is zero.
TotalC=TotalR / TotalU;
if(SecondaryFlag || gammaFlag)
{
gammaFlag=!gammaFlag;
}
if(SecondaryFlag || secondaryFlag)
{
secondaryFlag=!secondaryFlag;
}
PrimaryFlag=betaFlag && SecondaryFlag;
textE=TextF;
TextF=TextF;
measureF=MeasureC / measureF;
zetaFlag=gammaFlag && gammaFlag;
}
public void Step19 ()
{
textA=textA;
textD=textA;
MeasureF=MeasureD / MeasureC;
zetaFlag=zetaFlag || SecondaryFlag;
measureB=measureF - MeasureA;
textC=textE + textE;
textD=String.Format(textC,textB);
if(betaFlag)
{
betaFlag=!gammaFlag;
}
// Throws if TotalM is zero; countB is set before TotalG so that TotalG uses the new countB.
TotalU=TotalE / TotalM;
countB=TotalV - TotalJ;
TotalG=countB - TotalE;
}
public void Step20 ()
{
LevelC=levelG - levelD;
TotalO=TotalF - TotalI;
LevelEProxy=LevelC - LevelEProxy;
if(betaFlag && zetaFlag)
{
alphaFlag =! alphaFlag;
}
LevelE=levelD + LevelAProxy;
if(secondaryFlag || gammaFlag)
{
gammaFlag=!gammaFlag;
}
if(secondaryFlag && PrimaryFlagProxy)
{
secondaryFlag=!secondaryFlag;
}
MeasureC=MeasureC;
MeasureF=MeasureC;
// Writes the field behind MeasureF, which the next line replaces, so MeasureF ends as measureB -
// measureE.
measureF=MeasureA + measureE;
MeasureF=measureB - measureE;
}
public void Step21 ()
{
if(betaFlag)
{
SecondaryFlag=!secondaryFlag;
}
levelD=levelF;
levelD=levelF;
// epsilonFlag can flip once for zetaFlag and again for PrimaryFlagProxy; secondaryFlag is computed
// between the two flips.
if(zetaFlag)
{
epsilonFlag=!epsilonFlag;
}
secondaryFlag=secondaryFlag && epsilonFlag;
TotalG=countD;
TotalN=countD;
levelF=levelG;
LevelEAlias=levelG;
measureE/=measureB;
if(PrimaryFlagProxy)
{
epsilonFlag=!epsilonFlag;
}
measureF=MeasureA - MeasureC;
MeasureF=MeasureA - MeasureA;
}
public void Step22 ()
{
textC = textD + TextF;
// Zero for a finite LevelE, NaN otherwise.
levelF=LevelEProxy - LevelEProxy;
levelD=7942f;
LevelC=3725f;
levelD=5141f;
MeasureF=MeasureC;
MeasureA=MeasureC;
textC=textD;
textC=textD;
epsilonFlag=SecondaryFlag || PrimaryFlag;
textA=textD;
textA=textD;
MeasureD*=MeasureA;
if(betaFlag)
{
PrimaryFlag=!PrimaryFlag;
}
// levelD is 5141 here, so LevelB becomes levelG - 5141.
LevelB=levelG - levelD;
}
public void Step23 ()
{
PrimaryFlagProxy=SecondaryFlag || secondaryFlag;
textC=textB + textE;
MeasureA=measureE - measureF;
LevelAProxy=7357f;
LevelA=7926f;
LevelE=5683f;
LevelEProxy=LevelC - LevelA;
// Throws DivideByZeroException if TotalB is zero; the loop below changes TotalB only afterwards.
TotalF=TotalO / TotalB;
MeasureF=measureE / MeasureA;
for (int a = 0; a < TotalC; a++)
{
TotalB += 1;
TotalQ += TotalB;
}

epsilonFlag=epsilonFlag || zetaFlag;
if(secondaryFlag && SecondaryFlag)
{
PrimaryFlagProxy =! PrimaryFlagProxy;
}
}
public void Step24 ()
{
MeasureF=measureF;
MeasureA=measureF;
if(gammaFlag && gammaFlag)
{
PrimaryFlagProxy =! PrimaryFlagProxy;
}
// With the toggle below, PrimaryFlag ends as secondaryFlag && (zetaFlag != epsilonFlag).
PrimaryFlag=secondaryFlag && zetaFlag;
MeasureF=measureE + MeasureF;
if(secondaryFlag && epsilonFlag)
{
PrimaryFlag=!PrimaryFlag;
}
textC=textC;
textB=textC;
MeasureA=1946d;
MeasureD=9299d;
measureB=1088d;
LevelB=LevelE / LevelEProxy;
// An int product; large factors exceed the int range.
TotalB=TotalW * TotalP;
LevelEAlias=6499f;
LevelEProxy=8193f;
LevelAProxy=312f;
}
public void Step25 ()
{
TotalM=TotalH - TotalG;
LevelE=levelD * LevelAProxy;
if(SecondaryFlag && alphaFlag)
{
secondaryFlag=!secondaryFlag;
}
TotalL=TotalH * TotalQ;
MeasureC=measureF - MeasureD;
MeasureA=MeasureD -MeasureA;
textE=textB;
textA=textB;
MeasureF=measureF;
measureF=measureF;
// textA and textB both hold the old textB here, so the format string is also its own argument.
textD=String.Format(textA,textB);
TotalA=TotalL + countA;
}
public void Step26 ()
{
// Both operands are the same flag, so zetaFlag always ends false.
if(zetaFlag && zetaFlag)
{
zetaFlag =! zetaFlag;
}
if(gammaFlag && PrimaryFlagProxy)
{
betaFlag =! betaFlag;
}
textE=textD;
textB=textD;
textA=textB;
textC=textB;
textC=String.Format(textA,textD);
LevelEAlias=LevelB;
levelD=LevelB;
textB=String.Format(textA,textD);
textE=textE;
textC=textE;
textB=textD;
textC=textD;
if(secondaryFlag)
{
PrimaryFlag=!betaFlag;
}
}
public void Step27 ()
{
TotalV=TotalA * TotalS;
// 1 for a finite nonzero LevelA, NaN otherwise; the division by levelF below then gives 1/3183 in
// the finite case.
levelD=LevelAProxy / LevelAProxy;
textA=textC + TextF;
LevelC=763f;
levelF=3183f;
LevelA=7872f;
LevelEAlias=LevelAProxy;
LevelE=LevelAProxy;
textC=textE;
textC=textE;
TextF=String.Format(textE,textD);
CountC=TotalD + TotalP;
levelD/=levelF;
if(gammaFlag)
{
zetaFlag =! zetaFlag;
}
}
public void Step28 ()
{
// A zero LevelB gives infinity or NaN in levelG and then in LevelE's product.
levelG=LevelEProxy / LevelB;
TextF=textC;
textB=textC;
TextF=String.Format(textB,textC);
measureF=MeasureD / measureE;
LevelEProxy=LevelE * levelG;
if(alphaFlag && PrimaryFlagProxy)
{
SecondaryFlag=!SecondaryFlag;
}
measureB=MeasureD + measureB;
LevelE=LevelA;
levelD=LevelA;
LevelEAlias=LevelEProxy - LevelAProxy;
textB=textB;
textA=textB;
}
public void Step29 ()
{
for (int a = 0; a < countA; a++)
{
TotalU += 1;
TotalL += TotalU;
}

LevelAProxy=1468f;
LevelC=7007f;
LevelAProxy=3740f;
LevelA=levelD;
LevelAProxy=levelD;
// n fixes the pass count at the starting TotalR because the body increments it; with TotalR 2,
// TotalR goes 3 then 4 and countB grows by 7.
for (int a = 0, n = TotalR; a < n; a++)
{
TotalR += 1;
countB += TotalR;
}

levelG=2044f;
LevelB=669f;
LevelA=8819f;
LevelAProxy=LevelEAlias - levelG;
// TotalL was just enlarged by the countA loop above, so this loop's count depends on it.
for (int a = 0; a < TotalL; a++)
{
TotalB += 1;
TotalS += TotalB;
}

for (int a = 0; a < TotalK; a++)
{
TotalI += 1;
countB += TotalI;
}

textB=textD;
TextF=textD;
LevelE=levelF * LevelB;
}
public void Step30 ()
{
textC=String.Format(textE,TextF);
TotalT=TotalT;
TotalP=TotalT;
alphaFlag=SecondaryFlag || PrimaryFlag;
MeasureA=measureB;
MeasureC=measureB;
// MeasureC takes measureF before the next lines recompute measureF and measureE, so the order of
// these assignments decides which values stay.
MeasureC=measureF;
measureE=measureF;
measureF=MeasureD + measureB;
measureE=MeasureD -MeasureC;
TotalE=22028;
TotalS=28431;
TotalQ=73127;
secondaryFlag=betaFlag || SecondaryFlag;
LevelAProxy=levelD;
LevelE=levelD;
}
}
