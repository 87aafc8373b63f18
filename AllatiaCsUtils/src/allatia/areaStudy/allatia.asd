AREA_STUDY_DEFS_V100
# The area study definitions, one a line:
# id|label|Ratio or Discrete|unit;unit;unit|properties|codec|numOfArgs
# codec: for Ratio the value of one stored count, for Discrete count=name pairs separated by ';'.
1|Received signal level|Ratio|dBm;dBm;dBm||0.1|0
2|Field strength|Ratio|dBuV/m;dBuV/m;dBuV/m|FIELDSTRENGTH|0.1|0
3|Carrier to interference ratio|Ratio|dB;dB;dB|INITSECONDARYGROUP|0.1|0
4|Bit error rate|Ratio|log10(BER);log10(BER);log10(BER)|BER|0.01|0
5|Terrain shadowing|Discrete|;;|TWOLEVEL|-1=Shadow;1=Not shadow|0
