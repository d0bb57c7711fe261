using System.IO;

namespace LKMIFILGEENICHDGIJPILNJDPMCLDIMNNFPB
{
    internal struct EntryBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EntryBlock(System.IO.BinaryReader reader)
        {
            RunStartupCheck();
            // The header is read before its item, so each entry's bytes sit together as header
            // then item.
            Header = new HLDEPNJFJMEOMHEDCJCMDCFHDPHDCKJPIAHP(reader);
            // The item count is fixed at one; the array form is kept so callers index Items the
            // same way.
            Items = new JPHKEEKLMNGDKGBHMAOFKIBNCKIMJGMAMKFJ[1];
            for (int index = 0; index < 1; index++)
            {
                Items[index] = new JPHKEEKLMNGDKGBHMAOFKIBNCKIMJGMAMKFJ(reader);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartupCheck()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }

        public HLDEPNJFJMEOMHEDCJCMDCFHDPHDCKJPIAHP Header;
        public JPHKEEKLMNGDKGBHMAOFKIBNCKIMJGMAMKFJ[] Items;
    }


    internal struct ModuleDataBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ModuleDataBlock(System.IO.BinaryReader reader)
        {
            RunStartupCheck();

            // The reads run in strict sequence on one reader, so the group order and each count
            // fix where every later field starts. Reordering or resizing a group shifts all the
            // data after it.
            Block1 = new LOHCKBPDCNJNOPNIJFOFAIODKGABNNLLOOOL[6];
            for (int index = 0; index < 6; index++)
                Block1[index] = new LOHCKBPDCNJNOPNIJFOFAIODKGABNNLLOOOL(reader);

            Block2 = new LHFALHBICPNFBHIJDNNCJOGPMNEHOAMHAMLH[6];
            for (int index = 0; index < 6; index++)
                Block2[index] = new LHFALHBICPNFBHIJDNNCJOGPMNEHOAMHAMLH(reader);

            Block3 = new BNKHJIMDNHDPJOKPAJPHIMHFGLNDBOPPGGFP[6];
            for (int index = 0; index < 6; index++)
                Block3[index] = new BNKHJIMDNHDPJOKPAJPHIMHFGLNDBOPPGGFP(reader);

            // Block4 and Block5 hold one element each and are read once without a loop.
            Block4 = new HNAAKOHDEPBHNOEHOFJKLALIEIPGPKHEFIKG[1];
            Block4[0] = new HNAAKOHDEPBHNOEHOFJKLALIEIPGPKHEFIKG(reader);

            Block5 = new LKPLFDBBFDCIEBBKFCIENMKOBBPLIIPFOHII[1];
            Block5[0] = new LKPLFDBBFDCIEBBKFCIENMKOBBPLIIPFOHII(reader);

            Block6 = new LDJNLHLNIKFKDLADLLJABEPBECNJIPCOGJHO[2];
            for (int index = 0; index < 2; index++)
                Block6[index] = new LDJNLHLNIKFKDLADLLJABEPBECNJIPCOGJHO(reader);

            Block7 = new KEMGHFBDPBJDCENIJMFLCKOJCLCPCOBHMJEL[2];
            for (int index = 0; index < 2; index++)
                Block7[index] = new KEMGHFBDPBJDCENIJMFLCKOJCLCPCOBHMJEL(reader);

            Block8 = new HBPKLKFEKEPBCKIEPMNHPLCJDJCOKBDBHNDP[2];
            for (int index = 0; index < 2; index++)
                Block8[index] = new HBPKLKFEKEPBCKIEPMNHPLCJDJCOKBDBHNDP(reader);

            Block9 = new FAAEKGAJGBNEBJAPPCIILOHNFAECJHHPFHND[2];
            for (int index = 0; index < 2; index++)
                Block9[index] = new FAAEKGAJGBNEBJAPPCIILOHNFAECJHHPFHND(reader);

            // The groups of twelve follow the groups of two. Block10, Block11 and Block12 are each
            // read whole before the next group starts.
            Block10 = new KDIPIJNNFEGGAKLPEMNBEBHHANLMCPGAIJNH[12];
            for (int index = 0; index < 12; index++)
                Block10[index] = new KDIPIJNNFEGGAKLPEMNBEBHHANLMCPGAIJNH(reader);

            Block11 = new EMGCLIDLBGJPGNADOBJNNPAGKGODLAIOCKJN[12];
            for (int index = 0; index < 12; index++)
                Block11[index] = new EMGCLIDLBGJPGNADOBJNNPAGKGODLAIOCKJN(reader);

            Block12 = new EELDPFADPCENCAGHLOCEOGGAFLPNACGBDOMB[12];
            for (int index = 0; index < 12; index++)
                Block12[index] = new EELDPFADPCENCAGHLOCEOGGAFLPNACGBDOMB(reader);

            // Entries are read last. Each of the twelve reads its header and item together, so the
            // data alternates header, item, header, item rather than holding all headers first.
            Entries = new EntryBlock[12];
            // If the data ends early, the reader throws and no partial block is returned.
            for (int index = 0; index < 12; index++)
                Entries[index] = new EntryBlock(reader);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartupCheck()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }

        public LOHCKBPDCNJNOPNIJFOFAIODKGABNNLLOOOL[] Block1;
        public LHFALHBICPNFBHIJDNNCJOGPMNEHOAMHAMLH[] Block2;
        public BNKHJIMDNHDPJOKPAJPHIMHFGLNDBOPPGGFP[] Block3;
        public HNAAKOHDEPBHNOEHOFJKLALIEIPGPKHEFIKG[] Block4;
        public LKPLFDBBFDCIEBBKFCIENMKOBBPLIIPFOHII[] Block5;
        public LDJNLHLNIKFKDLADLLJABEPBECNJIPCOGJHO[] Block6;
        public KEMGHFBDPBJDCENIJMFLCKOJCLCPCOBHMJEL[] Block7;
        public HBPKLKFEKEPBCKIEPMNHPLCJDJCOKBDBHNDP[] Block8;
        public FAAEKGAJGBNEBJAPPCIILOHNFAECJHHPFHND[] Block9;
        public KDIPIJNNFEGGAKLPEMNBEBHHANLMCPGAIJNH[] Block10;
        public EMGCLIDLBGJPGNADOBJNNPAGKGODLAIOCKJN[] Block11;
        public EELDPFADPCENCAGHLOCEOGGAFLPNACGBDOMB[] Block12;
        public EntryBlock[] Entries;
    }
}
