<?xml version="1.0"?>
<!-- The overview report of a print job: each element of the serialized PrintJob that has a Title, as a
     row "Title: value". No encoding is declared: the viewer hands this text on as UTF-16. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="no"/>
  <xsl:template match="/PrintJob">
    <html>
      <body style="font-family: Tahoma, sans-serif; font-size: 9pt">
        <table cellspacing="0" cellpadding="2">
          <xsl:for-each select="*[@Title]">
            <tr>
              <td><b><xsl:value-of select="@Title"/>:</b></td>
              <td><xsl:value-of select="."/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
