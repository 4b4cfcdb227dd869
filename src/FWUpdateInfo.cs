using System;
using System.IO;
using System.Threading;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// Loads every setting from the resource package when constructed and writes the packet files
    /// to disk as a side effect. Creating a second instance rewrites those files.
    /// </summary>
    public class UpdateInfo
    {
        String strActFlashFWVer = "", strDockVID = "", strDockPID = "", strDockBLVID = "", strDockBLPID = "", strDockBLBCDDevPID = "";
        String strProjectNameCHS = "", strProductName = "";
        int Dockreporttype = 1, Dockfeaturereportlen = 0, Dockinputreportlen = 0, Dockoutputreportlen = 0, Docknxpfwtype = 1;
        int Dockflashfwtype = 1;
        Boolean logfile = false;
        uint InitPKTDataCRC = 0;
        String Docknxpfwver ="", Dockflashfwver = "";
        float Dockblver = 0;
        /// <summary>
        /// Runs before the constructor body. If the file is missing this throws, so no instance is
        /// created. It stays open because the line getters read from it after construction.
        /// </summary>
        System.Resources.ResourceSet rs = new System.Resources.ResourceSet(Common.resfile);

        String strMouseVID = "", strMousePID = "", strMouseFWVer = "";

        long InitPKTDataLen = 0, FWPKTDataLen = 0;
        /// <summary>
        /// Same-version flags stay at -1 until a caller sets them.
        /// </summary>
        int iSameFlashVer = -1;
        int iDockDevType = 1;
        String strDfuname = "", strActDockFWVer = "", strActMouseFWVer = "";
        int iDockNXPSameVersion = -1, iMouseSameVer = -1;
        /// <summary>
        /// Never assigned after initialisation, so GetDataPacketSize and GetPageSize always return
        /// 8 and 512.
        /// </summary>
        ushort uDataPacketSize = 8, uPageSize = 512;
        uint InitPKTDataCRC2 = 0;
        long InitPKTDataLen2 = 0, FWPKTDataLen2 = 0;
        int chiptypecount = 1;
        String strDfuname2 = "", strMouseFWVer2 = "";
        Boolean UpdateNXP = false, UpdateFlash = false;

        public String ActFlashFWVer { 
            get { 
                return strActFlashFWVer;
            } 
            set {
                strActFlashFWVer = value;
            }
        }

        public UpdateInfo()
        {
            // Convert.ToBoolean(null) returns false, so a missing DummyUpdater key turns dummy
            // mode off for the whole process.
            Common.fordummy = Convert.ToBoolean(rs.GetObject("DummyUpdater"));


            // ToString on a missing key throws NullReferenceException, so each of these keys is
            // required. The Convert.To* reads of a missing key give 0 instead.
            strDockVID = rs.GetObject("DockVID").ToString();
            strDockPID = rs.GetObject("DockPID").ToString();
            strDockBLVID = rs.GetObject("DockBLVID").ToString();
            strDockBLPID = rs.GetObject("DockBLPID").ToString();
            strDockBLBCDDevPID = rs.GetObject("DockBCDPID_BL").ToString();
            iDockDevType = Convert.ToInt32(rs.GetObject("DockDevType"));
            strProductName = rs.GetObject("ProductName").ToString();
            chiptypecount = Convert.ToInt32(rs.GetObject("ChipTypeCount"));

            Dockreporttype = Convert.ToInt32(rs.GetObject("DockReportType"));
            Dockfeaturereportlen = Convert.ToInt32(rs.GetObject("DockFeatureReportLen"));
            // The input and output report lengths are fixed at zero whatever the package holds.
            Dockinputreportlen = 0;
            Dockoutputreportlen = 0;

            // The value goes through its string form, so it must read "True" or "False" in any
            // case. Anything else throws FormatException.
            UpdateNXP = Convert.ToBoolean(rs.GetObject("UpdateNXP").ToString());
            if (UpdateNXP == true) 
            {
                Docknxpfwver = rs.GetObject("DockNXPFWVer").ToString(); // Version settings for the dock
                Docknxpfwtype = Convert.ToInt32(rs.GetObject("DockNXPFWType"));
            }
            
            UpdateFlash = Convert.ToBoolean(rs.GetObject("UpdateFlash").ToString());
            if (UpdateFlash == true)
            {
                Dockflashfwver = rs.GetObject("DockFlashFWVer").ToString(); // Version settings for the dock
                Dockflashfwtype = Convert.ToInt32(rs.GetObject("DockFlashFWType"));
            }
            Dockblver = Convert.ToSingle(rs.GetObject("DockBLVer"));

            // Mouse Settings

            strMouseVID = rs.GetObject("MouseVID").ToString();
            strMousePID = rs.GetObject("MousePID").ToString();
            strDfuname = rs.GetObject("MouseDfuNam").ToString();
            strMouseFWVer = rs.GetObject("MouseFWVer").ToString(); //"Version settings for mouse"

            strDfuname2 = rs.GetObject("MouseDfuNam2").ToString();
            strMouseFWVer2 = rs.GetObject("MouseFWVer2").ToString();


            // InitPacket Settings

            InitPKTDataCRC = Convert.ToUInt32(rs.GetObject("InitPKTDataCRC"));
            FWPKTDataLen = Convert.ToInt64(rs.GetObject("FWPKTDataLen"));
            InitPKTDataLen = Convert.ToInt64(rs.GetObject("InitPKTDataLen"));
            // Requires write access to the application folder. An I/O or access failure propagates
            // out of the constructor.
            FileStream fstream = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + Common.strinitpktname, FileMode.Create);
            BinaryWriter bwriter = new BinaryWriter(fstream);
            // Write(byte[]) emits the raw bytes with no length prefix. A resource that is not a
            // byte array fails the cast with InvalidCastException.
            bwriter.Write((byte[])rs.GetObject("InitPKTData"));
            bwriter.Close();
            fstream.Close();

            FileStream fstream2 = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + Common.strfwname, FileMode.Create);
            BinaryWriter bwriter2 = new BinaryWriter(fstream2);
            bwriter2.Write((byte[])rs.GetObject("FWPKTData"));
            bwriter2.Close();
            fstream2.Close();
            // Second-chip data is read only when the count is exactly 2. The file names come from
            // MouseDfuNam2, e.g. "X" gives X.dat and X.bin.
            if (chiptypecount == 2)
            {
                InitPKTDataCRC2 = Convert.ToUInt32(rs.GetObject("InitPKTDataCRC2"));
                InitPKTDataLen2 = Convert.ToInt64(rs.GetObject("InitPKTDataLen2"));
                FileStream fstream3 = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + strDfuname2 + ".dat" , FileMode.Create);
                BinaryWriter bwriter3 = new BinaryWriter(fstream3);
                bwriter3.Write((byte[])rs.GetObject("InitPKTData2"));
                bwriter3.Close();
                fstream3.Close();

                FWPKTDataLen2 = Convert.ToInt64(rs.GetObject("FWPKTDataLen2"));
                FileStream fstream4 = new FileStream(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + strDfuname2 + ".bin", FileMode.Create);
                BinaryWriter bwriter4 = new BinaryWriter(fstream4);
                bwriter4.Write((byte[])rs.GetObject("FWPKTData2"));
                bwriter4.Close();
                fstream4.Close();

            }
            // Exact, case-sensitive match on the PID string. An unlisted PID leaves the localised
            // name empty.
            if (strDockPID == "0083") strProjectNameCHS = "雷蛇巴塞利斯蛇 X 极速版";
            else if (strDockPID == "0249") strProjectNameCHS = "Pro Type";
            else if (strDockPID == "0062") strProjectNameCHS = "刺鱗树蝰";
            else if (strDockPID == "0094") strProjectNameCHS = "雷蛇八岐大蛇 V2";
            else if (strDockPID == "0F2C") strProjectNameCHS = "雷蛇Chroma 幻彩无线ARGB 灯光控制器";
            else if (strDockPID == "009A") strProjectNameCHS = "Alma";
            else if (strDockPID == "009C") strProjectNameCHS = "雷蛇炼狱蝰蛇 V2 X 极速版";
            else if (strDockPID == "0F36") strProjectNameCHS = "雷蛇头枕 Chroma 幻彩版";
        }

        /// <summary>
        /// Closes the resource set only at finalisation, which lets the line getters keep reading
        /// from it during the object's lifetime.
        /// </summary>
        ~UpdateInfo()
        {
            rs.Close();

        }

        public String GetDockVID()
        {
            return strDockVID;
        }

        public String GetDockPID()
        {
            return strDockPID;
        }

        public String GetDockBLVID()
        {
            return strDockBLVID;
        }

        public String GetDockBLPID()
        {
            return strDockBLPID;
        }
        
        public String GetDockBLBCDDevPID()
        {
            return strDockBLBCDDevPID;
        }

        public int GetDockDevType()
        {
            return iDockDevType;
        }

        public String GetProductName()
        {
            // Only the exact culture "zh-CN" gets the localised name. "zh-TW", "zh" and the rest
            // get the English name.
            if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN") 
            {
                return strProjectNameCHS;
            }
            else
            {
                return strProductName;
            }
        }

        public int GetDockReportType()
        {
            return Dockreporttype;
        }

        public int GetDockFeatureRptLen()
        {
            return Dockfeaturereportlen;
        }

        public int GetDockInputRptLen()
        {
            return Dockinputreportlen;
        }

        public int GetDockOutputRptLen()
        {
            return Dockoutputreportlen;
        }

        public int GetDockNXPFWType()
        {
            return Docknxpfwtype;
        }

        public String GetDockNXPFWVer()
        {
            return Docknxpfwver;
        }

        public float GetDockBLVer()
        {
            return Dockblver;
        }

        public Boolean LogFile()
        {
            return logfile;
        }

        public String GetCurDockFWVer()
        {
            return strActDockFWVer;
        }

        public void SetCurDockFWVer(String strVer)
        {
             strActDockFWVer = strVer;
        }

        public int GetDockNXPSameVersion()
        {
            return iDockNXPSameVersion;
        }

        public void SetDockNXPSameVersion(int iSame)
        {
            iDockNXPSameVersion = iSame;
        }

        public String GetCurMouseFWVer()
        {
            return strActMouseFWVer;
        }

        public void SetCurMouseFWVer(String strVer)
        {
            strActMouseFWVer = strVer;
        }

        public int GetMouseSameVer()
        {
            return iMouseSameVer;
        }

        public void SetMouseSameVer(int iSame)
        {
            iMouseSameVer = iSame;
        }

        public int FlashSameVer 
        {
            get 
            {
                return iSameFlashVer;
            }
            set
            {
                iSameFlashVer = value;
            }
        }

        public String GetMouseVID()
        {
            return strMouseVID;
        }

        public String GetMousePID()
        {
            return strMousePID;
        }

        public String MouseDFUName
        {
            get
            {
                return strDfuname;

            }
        }

        public int ChipTypeCount 
        { 
           get
            {
                return chiptypecount;
            }
        }
        public String MouseDFUName2
        {
            get
            {
                return strDfuname2;

            }
        }
        public String MouseFWVer2
        {
            get
            {
                return strMouseFWVer2;

            }
        }

        public String MouseFWVer
        {
            get
            {
                return strMouseFWVer;
            }
        }

        public uint GetInitPKTDataCRC()
        {
            return InitPKTDataCRC;
        }

        public long GetInitPKTDataLen()
        {
            return InitPKTDataLen;
        }

        public long GetFWDDataLen()
        {
            return FWPKTDataLen;
        }
        public uint GetInitPKTDataCRC2()
        {
            return InitPKTDataCRC2;
        }

        public long GetInitPKTDataLen2()
        {
            return InitPKTDataLen2;
        }

        public long GetFWDDataLen2()
        {
            return FWPKTDataLen2;
        }

        public ushort GetDataPacketSize()
        {
            return uDataPacketSize;
        }

        public ushort GetPageSize()
        {
            return uPageSize;
        }

        public Boolean IsUpdateNxp()
        {
            return UpdateNXP;
        }

        public Boolean IsUpdateFlash()
        {
            return UpdateFlash;
        }

        public String GetFlashNewVer()
        {
            return Dockflashfwver;
        }

        public int GetFlashFWType()
        {
            return Dockflashfwtype;
        }
        /// <summary>
        /// Read fresh from the package on each call. A missing key converts to 0, which means no
        /// lines.
        /// </summary>
        public uint GetDevFWLineNum()
        {
            return Convert.ToUInt32(rs.GetObject("DockFWLineNum"));
        }

        /// <summary>
        /// The key is built as "DockFWLine" plus the number, e.g. 3 gives "DockFWLine3". A missing
        /// key throws NullReferenceException.
        /// </summary>
        public String GetDevFWLine(int linenum)
        {
            return rs.GetObject("DockFWLine" + linenum.ToString()).ToString();
        }

        public uint GetFlashFWLineNum()
        {
            return Convert.ToUInt32(rs.GetObject("DockFlashFWLineNum"));
        }

        /// <summary>
        /// Key built as "DockFlashFWLine" plus the number. A missing key throws
        /// NullReferenceException.
        /// </summary>
        public String GetFlashFWLine(int linenum)
        {
            return rs.GetObject("DockFlashFWLine" + linenum.ToString()).ToString();
        }


     }

    public enum PageIndex
    {
        WelcomePage = 0,
        DongleUpdate = 1,
        RemoveDevice = 2,
        ConectAtherisMS = 3,
        AddDfuMS = 4,
        MouseUpdate = 5,
        FormSummary = 6,
        ConectDFUMS = 7,
        RemoveDFUMS = 8,
        NodeviceDetect = 9,
        Close = 10,

    }

    public enum FWCMD
    {
        NULL = 0,
        GET_FWVER = 1,
        ENTER_BL = 2,
        GET_MIDCODE = 3,

    }

    public enum FWCMDStatus
    {
        /// <summary>
        /// default(FWCMDStatus) is 0, i.e. NEW_CMD, so an unassigned status reads as NEW_CMD rather
        /// than NULL.
        /// </summary>
        NULL = -1,
        NEW_CMD = 0,
        CMD_BUSY = 1,
        CMD_SUCCESS = 2,
        CMD_FAIL = 3,
        CMD_NORESPONSE = 4,
        CMD_NOTSUPPORT = 5,
        CMD_PROFILENOTSUPPORT = 6,
        CMD_TARGETIDNOTSUPPORT = 7,
    }

    public enum FWCMDStep
    {
        NULL = 0,
        GET_STATUS = 1,
        GET_DATA = 2,
    }

    /// <summary>
    /// What MouseUpdate last asked the device: the reply handler acts on it.
    /// </summary>
    public enum eState
    {
        STATE_SEL_INITPKT,
        STATE_SEL_FWDATA,
        STATE_SEND_INITPKT,
        STATE_SEND_FWDATA,
    }

    /// <summary>
    /// Op codes on the DFU control point; the byte contract stands at the top of
    /// stubs/WinRT/StandInMouse.cs.
    /// </summary>
    public enum eFU_Ctl_OP_Code
    {
        Execute_and_Disconnect = 0x04,
        Firmware_Request = 0x06,
        Firmware_Request_reply = 0x60,
    }

    public enum eFU_Image_OP_Code
    {
        Update_Image_Start_image_init = 0x01,
        Update_Image_Start_application = 0x01,
    }

    public enum eFU_CND_Part
    {
        Syspart_CND = 0x01,
        AppPart_CND = 0x02,
    }

    public enum eFU_Status_Codes
    {
        Success = 0x01,
    }
}
