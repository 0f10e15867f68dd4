<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/OrderLog">
    <table class="OrderLog">
      <tr><th>Date</th><th>Entry</th><th>Status</th></tr>
      <xsl:for-each select="Log/LogItem">
        <tr><td><xsl:value-of select="@LogItemDateCreated" /></td><td><xsl:value-of select="Log" /></td><td><xsl:value-of select="@StatusName" /></td></tr>
      </xsl:for-each>
    </table>
    <p><xsl:value-of select="UserName" /> <xsl:text> </xsl:text><xsl:value-of select="UserHostAddress" /></p>
    <pre><xsl:value-of select="PayPalStream" /></pre>
  </xsl:template>
</xsl:stylesheet>
